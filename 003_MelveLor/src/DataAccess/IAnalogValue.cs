using System;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// Interface of AnalogValue, an analog value that is either constant or taken from a process item.
	/// </summary>
	public interface IAnalogValue : IDisposable
	{
	}
}
