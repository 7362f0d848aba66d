using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * updates the face texture of an NPC according to a key
 */
public class NPCTextureUpdate : MonoBehaviour {
	public SkinnedMeshRenderer mesh;
	// sets what textures for what objects in the NPC will be replaced when a key is supplied. Can technically replace anything, but in this game should only be used to replace face textures
	public List<TextureMap> textureMaps;

	// check the key against the texturemaps and replace accordingly
	public void ReplaceTextures(string key){

		// Falls back to a renderer on this object when none is assigned; if neither exists the
		// materials lookup throws.
		SkinnedMeshRenderer m;
		
		if(mesh == null)
			m = GetComponent<SkinnedMeshRenderer>();
		else
			m = mesh;
	
		// The materials getter returns per-renderer instances, so the texture swaps below affect
		// only this NPC and not the shared material asset.
		Material[] ms = m.materials;
		
		foreach(TextureMap tm in textureMaps){
			// Every map with a matching key is applied in list order, so a later map can overwrite
			// a texture set by an earlier one.
			if(tm.key.Equals(key)){
				foreach(Material m2 in ms){
					// Matched with Contains because instanced materials carry a suffix on their
					// names, for example "Face (Instance)" contains "Face".
					if(m2.name.Contains(tm.mat.name)){
						m2.mainTexture = tm.tex;
					}
				}
			}
		}
	}
	
	[Serializable]
	public struct TextureMap{
		public string key;
		public Material mat;
		public Texture tex;
	}
}
