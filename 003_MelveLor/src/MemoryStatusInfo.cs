/*
 * Reports system and process memory figures in KB, taken from the Win32 GlobalMemoryStatus call
 * and from the garbage collector. The native figures come from one static snapshot taken on the
 * first property read, and later reads reuse it until UpdateInfo is called again.
 */
using System;
using System.Runtime.InteropServices;

namespace MelveLor
{
	//////////////////////////////////////////////////////////////////////////////////////
	// class:		MemoryStatusInfo
	// purpose:		memory information of the system and the current process (KB)
	//////////////////////////////////////////////////////////////////////////////////////
	internal class MemoryStatusInfo
	{
		private static MemoryStatus	m_mem;
		private static bool			m_bValid = false;

		[DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatus")]
		private static extern void GlobalMemoryStatus(out MemoryStatus msce);

		private MemoryStatusInfo()
		{
		}

		internal static void UpdateInfo()
		{
			GlobalMemoryStatus(out m_mem);
			m_bValid = true;
		}

		internal static double TotalMemForCurrentProcess
		{
			get 
			{
				if (!m_bValid) UpdateInfo();
				// Divides bytes by 1024, so 2,147,483,648 bytes gives 2,097,152 KB.
				return m_mem.TotalVirtual.ToUInt64() / 1024d;
			}
		}

		internal static double AvailableMemForCurrentProcess
		{
			get 
			{
				if (!m_bValid) UpdateInfo();
				return m_mem.AvailableVirtual.ToUInt64() / 1024d;
			}
		}

		internal static double MemUsedByCurrentProcess
		{
			get 
			{
				if (!m_bValid) UpdateInfo();
				// Total minus available virtual memory of the process, for example 2,097,152 −
				// 1,572,864 = 524,288 KB.
				return TotalMemForCurrentProcess - AvailableMemForCurrentProcess;
			}
		}

		internal static double GCEstimatedAllocatedMem
		{
			// GetTotalMemory(true) forces a collection before measuring, so this read can be slow;
			// the DontCollect variant below measures without one.
			get { return GC.GetTotalMemory(true) / 1024d; }
		}

		internal static double GCEstimatedAllocatedMemDontCollect
		{
			get { return GC.GetTotalMemory(false) / 1024d; }
		}

		internal static double TotalPhysicalMem
		{
			get 
			{
				if (!m_bValid) UpdateInfo();
				return m_mem.TotalPhysical.ToUInt64() / 1024d;
			}
		}

		internal static int PercentMemLoad
		{
			get 
			{
				if (!m_bValid) UpdateInfo();
				// Already a percentage, so no KB conversion is applied.
				return m_mem.MemoryLoad;
			}
		}

		/// <summary>
		/// Field order must match the native layout. The size fields are pointer-sized and unsigned,
		/// matching the native SIZE_T.
		/// </summary>
		private struct MemoryStatus
		{
			internal uint	dwLength;
			public int		MemoryLoad;
			public UIntPtr	TotalPhysical;
			public UIntPtr	AvailablePhysical;
			public UIntPtr	TotalPageFile;
			public UIntPtr	AvailablePageFile;
			public UIntPtr	TotalVirtual;
			public UIntPtr	AvailableVirtual;
		}
	}
}
