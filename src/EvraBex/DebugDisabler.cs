/*
 * Publishes a static Instance on Awake whose IsDebugEnabled flag, true by default, is returned by
 * IsDebug, logging a warning.
 */
using UnityEngine;

namespace EvraBex
{
	public class DebugDisabler : MonoBehaviour 
	{
		public static DebugDisabler Instance;
		
		public bool IsDebugEnabled = true;
		public bool IsDebug()
		{
			return IsDebugEnabled;
		}
		
		// Use this for initialization
		void Awake () 
		{
			Instance = this;
			
			Debug.LogWarning("DebugDisabler //EvraBex: Debug ENABLED");
		}
		
	}
}
