[assembly: System.Reflection.AssemblyTitle("PelviRenFrame.Service.Logic")]
