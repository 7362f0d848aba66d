using System.Collections.Generic;
using UnityEngine;

public class DrownCleanUp : CleanUp {
	public List<Switch> switches;
	public List<Activation> doors;
	public List<TilePair> tilePairs;
	public TilePairListener tpl;
	
	/// <summary>
	/// Deactivates the doors and switches and unflips the tile pairs, then calls the listener's
	/// OnEnable, which only clears its done flag so its cutscene can fire again.
	/// </summary>
	public override void Clean(){
		foreach(Activation a in doors){a.Deactivate();}
		foreach(Switch sw in switches){sw.Deactivate();}
		foreach(TilePair tp in tilePairs){tp.Unflip();}
		tpl.OnEnable();
	}
}
