using System.Collections.Generic;
using UnityEngine;

public class DrownCleanUp : CleanUp {
	public List<Switch> switches;
	public List<Activation> doors;
	public List<TilePair> tilePairs;
	public TilePairListener tpl;
	
	/// <summary>
	/// Order matters: everything is reset before the listener is re-enabled, so it sees unflipped
	/// tiles.
	/// </summary>
	public override void Clean(){
		foreach(Activation a in doors){a.Deactivate();}
		foreach(Switch sw in switches){sw.Deactivate();}
		foreach(TilePair tp in tilePairs){tp.Unflip();}
		tpl.OnEnable();
	}
}
