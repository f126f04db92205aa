/*
 * Tracks which named blocks are pending activation, active or pending deactivation, and brackets
 * their activation and deactivation in DataAccessManager block-activation calls. Every public
 * entry point does nothing unless the NewItemActivation system setting is on. MultiActionStart
 * sets a shared static flag. While that flag is set, the per-block start and finish methods only
 * update the block lists and the tracking calls, and the single outer finish is left to
 * MultiActionFinished. Without the flag, each block start opens its own block activation, and the
 * matching finish call finishes it on success or cancels it on failure. Blocks move between the
 * two static lists through MoveToActive and MoveToDeactivatePending.
 */
using System.Collections.Generic;
using MelveLor.Internals.DataAccess;
using MelveLor.Internals.Project;

namespace MelveLor.DataAccess
{
	/// <summary>
	/// This class gives you the possibility to combine a multiple activation of different folders within one single uncheckable thread.
	/// That's very important if you need to activate different folders coupled together in different threads.
	/// The class is used in conjunction with either the DAC.ActivateAll method or the ActivationBlockStart / ActivationBlockFinished method.
	/// </summary>
	public class MultiItemActivator
	{
		/// <summary>
		/// Call this before the block start calls it is meant to group; the flag it sets makes them
		/// skip their own StartBlockActivation.
		/// </summary>
		public static void MultiActionStart()
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            m_bIsMyMulti = true;
			DAC.SysConti.StartBlockActivation();
            DAC.SysConti.TrackBlockActivation();
		}

		public static void MultiActionFinished()
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            // Without a preceding MultiActionStart this call does nothing, so it cannot close an
            // activation that ActivationBlockStart opened for a single block.
            if (!m_bIsMyMulti) return;
			DAC.SysConti.FinishBlockActivation();
			m_bIsMyMulti = false;
            DAC.SysConti.TrackBlockActivationFinished();
		}

		public static bool HasPendingMultiAction { get { return m_bIsMyMulti; } }

		public static void ActivationBlockStart(string blockName)
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            if (!m_bIsMyMulti)
				DAC.SysConti.StartBlockActivation();
            // Registers the name in the pending list with state PendingActivation;
            // ActivationBlockFinished later promotes it to active or drops it.
            PendingBlocks.Add(blockName, BlockStates.PendingActivation);
            DAC.SysConti.TrackBlockActivationStart(blockName);
		}

		public static void ActivationBlockFinished(string blockName, bool success)
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            // Success moves the block from pending to active; failure removes it from the pending
            // list entirely.
            if (success)
                MoveToActive(blockName);
            else
                PendingBlocks.Remove(blockName);

			// Only the activation that ActivationBlockStart opened itself is closed here; inside a
			// multi-action, MultiActionFinished closes it instead.
			if (!m_bIsMyMulti)
			{
				if (success)
					DAC.SysConti.FinishBlockActivation();
				else
					DAC.SysConti.CancelBlockActivation();
			}
            DAC.SysConti.TrackFormActivationFinished(blockName, success);
		}

		public static void DeactivationBlockStart(string blockName)
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            if (!m_bIsMyMulti)
				DAC.SysConti.StartBlockActivation();
			MoveToDeactivatePending(blockName);
            DAC.SysConti.TrackBlockDeactivationStart(blockName);
		}

		public static void DeactivationBlockFinished(string blockName, bool success)
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            // Success ends the block's presence in both lists; failure puts it back into the
            // active list with state Active.
            if (success)
				PendingBlocks.Remove(blockName);
			else
				MoveToActive(blockName);

			if (!m_bIsMyMulti)
			{
				if (success)
					DAC.SysConti.FinishBlockActivation();
				else
					DAC.SysConti.CancelBlockActivation();
			}
            DAC.SysConti.TrackBlockDeactivationFinished(blockName, success);
		}

		public static BlocksInfo ActiveBlocks { get { return m_active; } }
		public static BlocksInfo PendingBlocks { get { return m_pending; } }

		internal static void MoveToActive(string blockName)
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            // FindRemove takes the block out of the pending list; an unknown name gives null and
            // leaves both lists unchanged.
            BlockInfo block = PendingBlocks.FindRemove(blockName);
			if (block != null)
			{
				block.State = BlockStates.Active;
				ActiveBlocks.Add(block);
			}
		}

		internal static void MoveToDeactivatePending(string blockName)
		{
            if (!SC.SysConti.SystemConfig.NewItemActivation) return;
            BlockInfo block = ActiveBlocks.FindRemove(blockName);
			if (block != null)
			{
				block.State = BlockStates.PendingDeactivation;
				PendingBlocks.Add(block);
			}
		}

		/// <summary>
		/// Shared by every caller; it is true from MultiActionStart until MultiActionFinished.
		/// </summary>
		private static bool m_bIsMyMulti = false;
		private static BlocksInfo m_active = new BlocksInfo();
		private static BlocksInfo m_pending = new BlocksInfo();
	}

	public class BlockInfo
	{
		private string m_strName;
		private BlockStates m_state;

		/// <summary>
		/// Renders as "Name : State", so a block named A in state Active prints "A : Active".
		/// </summary>
		public override string ToString() { return Name + " : " + State.ToString(); }

		internal BlockInfo(string name, BlockStates state)
		{
			m_strName = name; m_state = state;
		}

		public string Name { get { return m_strName; } }
		public BlockStates State
		{
			get { return m_state; }
			// Only code in this assembly can change the state, as MoveToActive and
			// MoveToDeactivatePending do.
			internal set
			{
				m_state = value;
			}
		}
	}
}
