/*
 * Holds a printer name and three integer settings, all left at defaults by the constructor.
 */
using System;

namespace Talretec.Controls.Manager
{
	public sealed class VirtualPrinterInfo
	{
		public VirtualPrinterInfo()
		{
			
		}

		public String Name { get; set; }
		public int VirtualLink { get; set; }
		public int DefaultSourceVirtual { get; set; }
		public int DefaultSourceOriginal { get; set; }
	}
}
