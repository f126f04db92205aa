using System;
using MelveLor.DataAccess;

namespace MelveLor.Internals.DataAccess
{
	/// <summary>
	/// Receiver of the value notifications that reach the CallbackWindow. One batch of values is
	/// opened with StartOfNewData, filled with OnNewData and closed with EndOfNewData, which fires
	/// the change events.
	/// </summary>
	internal interface ICallback
	{
		void StartOfNewData(int nCount);
		void OnNewData(int nItem, object objData, OPCQuality quality, DateTime dtTime);
		void EndOfNewData();
	}
}
