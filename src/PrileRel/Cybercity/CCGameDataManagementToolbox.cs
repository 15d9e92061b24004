using System;
using PrileRel.Cybercity;
using PrileRel.Cybercity.Errors;
using PrileRel.Cybercity.Events;
using UnityEngine;
using MoreMountains.Tools;
using GameDataEditor;
using MoreMountains.CorgiEngine;
using I2.Loc;
using Type = System.Type;

namespace PrileRel.Cybercity
{
	public class CCGameDataManagementToolbox : PersistentSingleton<CCGameDataManagementToolbox>
	{
		string _gdeData;

		public CCGameDataManagementToolbox () : base ()
		{
			
		}
		protected override void Awake ()
		{
			base.Awake ();

			this.gameObject.name = "CCGameDataManagementToolbox";

		}


		public void Init (string gdeData = null)
		{
			if (Initialized) {
				Debug.LogWarning ("CCGameDataToolbox already initialized");
				return;
			}
			if (!string.IsNullOrEmpty (gdeData)) {
				_gdeData = gdeData;
				if (!GDEDataManager.InitFromText (_gdeData)) {
					throw new CCException ("Data not properly initialized.");
				}
				Debug.Log ("GDE data initialized");
			} else {
				GDEDataManager.Init (C.GDE_DATA, false);
				
			}
			Initialized = true;
		}

		public bool Initialized { get; private set; }

		public void Reset ()
		{
			Initialized = false;
		}
		
	}
}
