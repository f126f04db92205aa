/*
 * Reports the ten event names this agent type can bind: success and failure of get, set, load and
 * save, plus FileDeleted and SaveExceededMaxFiles; each constructor passes its arguments unchanged
 * to EventAgent.
 */
using System.ComponentModel;
#pragma warning disable 1591
namespace MelveLor.Forms.Recipe
{
  [TypeConverter(typeof (EventAgentConverter))]
  public class RecipeClassHandlerlEventAgent : EventAgent
  {
    public RecipeClassHandlerlEventAgent()
    {
    }

    public RecipeClassHandlerlEventAgent(string eventName) : base(eventName)
    {
    }

    public RecipeClassHandlerlEventAgent(string eventName, MelveLor.Commands.CommandCollection commands) : base(eventName, commands)
    {
    }

    public override string[] GetSupportedEvents()
    {
      // Each call builds a new array, so a caller that changes it affects no later call.
      return new string[10]
      {
        "GetDoneSucceeded",
        "GetDoneFailed",
        "SetDoneSucceeded",
        "SetDoneFailed",
        "LoadDoneSucceeded",
        "LoadDoneFailed",
        "SaveDoneSucceeded",
        "SaveDoneFailed",
        "FileDeleted",
        "SaveExceededMaxFiles"
      };
    }
  }
}
