[assembly: System.Reflection.AssemblyTitle("PelviRenFrame.Service.Repository")]
