/*
 * Base class for creatures. It gathers Ability components from its children, indexes them by type,
 * estimates a size from renderer bounds, and keeps an optional map mark following the creature.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Animal : MonoBehaviour {
	public enum Side {
		Ally = 0,
		Neutral = 1,
		Enemie = 2,
	}
	public Side side;

	[HideInInspector]
	public List<Ability> abilities;

	public AudioSource audioSource;

	public float size;

	void OnValidate() {
		abilities = new List<Ability>(GetComponentsInChildren<Ability>());
	
		foreach (var ability in abilities)
			ability.animal = this;
	}
	Dictionary<Type, Ability> abilitiesDictionary;
	public Animator animator;
	public GameObject mapMark;

	/// <summary>
	/// In the editor, OnValidate fills the ability list; if it was never filled, it is built here.
	/// The dictionary keeps the first ability of each exact type.
	/// </summary>
	protected void Awake() {
		if(abilities == null)
			OnValidate();

		abilitiesDictionary = new Dictionary<Type, Ability>();
		foreach (var ability in abilities) {
			if(!abilitiesDictionary.ContainsKey(ability.GetType()))
				abilitiesDictionary.Add(ability.GetType(), ability);
		}
		animator = GetComponentInChildren<Animator>();
		audioSource = GetComponentInChildren<AudioSource>();
		size = 0f;
		var renderers = GetComponentsInChildren<Renderer>();
		foreach (var renderer in renderers) {
			size += renderer.bounds.size.magnitude;
		}
		// Size is the sum of the renderers' bound diagonals times the Animator's x scale, so an
		// Animator must be present in the children.
		size *= animator.transform.localScale.x;
	}

	public Ability GetAbility(Type type) {
		Ability result;
		if(abilitiesDictionary.TryGetValue(type, out result))
			return result;
		return null;
	}

	public T GetAbility<T>() where T : Ability {
		Ability ability;
		if(abilitiesDictionary.TryGetValue(typeof(T), out ability))
			return ability as T;

		// When no entry matches the exact type, the first ability assignable to T is returned and
		// cached under typeof(T), so later lookups hit the dictionary.
		foreach (var a in abilities) {
			try {
				var t = a as T;
				if (t != null) {
					abilitiesDictionary.Add(typeof(T), t);
					return t;
				}
			} catch (Exception) {
			}
		}
		return null;
	}

	protected virtual void Update() {
		if(mapMark != null) {
			mapMark.transform.position = transform.position.XZ(mapMark.transform.position);
			mapMark.transform.rotation = transform.rotation;
		}
	}

	protected virtual void OnDestroy() {
		Destroy(mapMark);
	}
}
