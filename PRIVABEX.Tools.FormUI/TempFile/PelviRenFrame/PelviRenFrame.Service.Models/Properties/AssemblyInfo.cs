[assembly: System.Reflection.AssemblyTitle("PelviRenFrame.Service.Models")]
