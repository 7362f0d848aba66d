/*
 * Enables or disables the component named by componentClass for each of the two states; inverted
 * swaps which state enables it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Scripting;

public class TwoStateComponent : TwoState
{
	public string componentClass;
	public bool inverted;

	protected override void LoadStateA()
	{
		GetComponent().enabled = inverted;
	}

	protected override void LoadStateB()
	{
		GetComponent().enabled = !inverted;
	}

	private MonoBehaviour GetComponent()
	{
		// The type is looked up by name on every call, so a type outside this assembly needs its
		// assembly-qualified name.
		Type componentType = Type.GetType(componentClass);
		if (base.GetComponent(componentType) == null)
		{
			Debug.LogError("Missing component of type " + componentType, this);
		}
		return (MonoBehaviour)base.GetComponent(componentType);
	}
}
