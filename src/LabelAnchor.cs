/*
 * Runs the anchor button that hovers over the boat. Update keeps its GUITexture in viewport space
 * above the boat. A click drops an anchor, cutting Simulation's drag force and top speed, or lifts
 * it and gives back what was cut. A null _rope selects dropping, and createRope and destroyRope
 * build and tear down the Rope2 link between the label's parent and the boat.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LabelAnchor : MonoBehaviour
{
	public Vector3 offset;

	private Transform boatTransform;

	private Transform thisTransform;

	private float maxSpeedReduction;

	private float maxDragReduction;

	// What the anchor took off, less than the reduction where the value was clamped at zero.
	private float speedCut;

	private float dragCut;

	public Texture rollOverTexture;

	public Texture normalTexture;

	public GameObject _ropePrefab;

	private GameObject _rope;

	public Transform _anchor;

	public AudioClip anchorSound;

	public LabelAnchor()
	{
		offset = Vector3.up;
	}

	public virtual void OnEnable()
	{
		guiTexture.texture = normalTexture;
		MoveBoat moveBoat = (MoveBoat)Simulation._boat.GetComponent(typeof(MoveBoat));
		maxSpeedReduction = moveBoat.b_MaxSpeed * 0.2f;
		maxDragReduction = moveBoat.b_DragForce * 0.2f;
	}

	public virtual void Update()
	{
		// boatTransform is only assigned here, so OnMouseUp relies on at least one Update having
		// run.
		boatTransform = Simulation._boat.transform;
		thisTransform = transform;
		if (Pause._IsGamePaused)
		{
			Vector3 position = thisTransform.position;
			position.y = -1000;
			thisTransform.position = position;
		}
		else
		{
			thisTransform.position = Simulation._camera_inner.WorldToViewportPoint(boatTransform.position + offset);
			// A viewport z under 1 is behind the camera or less than a unit in front of it, so the
			// label is moved off-screen.
			if (!(thisTransform.position.z >= 1f))
			{
				Vector3 position = thisTransform.position;
				position.y = -100;
				thisTransform.position = position;
			}
		}
	}

	public virtual void resetLabel(float param)
	{
		guiTexture.texture = normalTexture;
	}

	public virtual void removeAnchor(float param)
	{
		guiTexture.texture = normalTexture;
		if (_rope != null)
		{
			// Run by Functions, as this label's own coroutines stop when it goes off below.
			Simulation.Functions_inst.StartCoroutine(destroyRope());
		}
		gameObject.active = false;
	}

	public virtual IEnumerator createRope(Vector3 pos)
	{
		_rope = Instantiate(_ropePrefab, pos, Quaternion.identity) as GameObject;
		yield return null;
		Rope2 rope_script = _rope.GetComponent<Rope2>();
		rope_script.PointA = transform.parent.gameObject;
		rope_script.PointB = Simulation._boat;
		rope_script.RebuildRope();
	}

	public virtual IEnumerator destroyRope()
	{
		Rope2 rope_script = _rope.GetComponent<Rope2>();
		rope_script.DestroyRope();
		yield return null;
		UnityEngine.Object.Destroy(transform.parent.gameObject.GetComponent<LineRenderer>());
		UnityEngine.Object.Destroy(_rope);
		// _rope stays set until a frame after a lift; a click in that window matches neither
		// branch because the texture is already normal.
		_rope = null;
	}

	public virtual void OnMouseUp()
	{
		audio.Play();
		if (_rope == null)
		{
			// If the ray hits nothing, hitInfo keeps its default distance of zero and the anchor
			// goes to height zero.
			RaycastHit hitInfo = default(RaycastHit);
			Physics.Raycast(boatTransform.position, -Vector3.up, out hitInfo);
			_anchor.position = new Vector3(boatTransform.position.x, 0f - hitInfo.distance, boatTransform.position.z);
			// If the seabed is 50 units down, the anchor lands about 50 units from the boat, so it
			// is set to y = -35 instead.
			if (!(Vector3.Distance(_anchor.position, boatTransform.position) <= 35f))
			{
				_anchor.position = new Vector3(boatTransform.position.x, -35f, boatTransform.position.z);
			}
			// StartCoroutine runs createRope up to its first yield, so _rope is assigned before
			// this returns and a second click takes the lift branch.
			StartCoroutine(createRope(_anchor.position));
			// Cuts are recorded before subtracting: with a drag of 1.5 and a maxDragReduction of
			// 2, drag becomes 0 and dragCut is 1.5, which the lift adds back.
			dragCut = Mathf.Min(maxDragReduction, Simulation._drag_force);
			speedCut = Mathf.Min(maxSpeedReduction, Simulation._max_speed);
			Simulation._drag_force -= maxDragReduction;
			if (!(Simulation._drag_force >= 0))
			{
				Simulation._drag_force = 0;
			}
			Simulation._max_speed -= maxSpeedReduction;
			if (!(Simulation._max_speed >= 0))
			{
				Simulation._max_speed = 0;
			}
			guiTexture.texture = rollOverTexture;
			AudioSource.PlayClipAtPoint(anchorSound, boatTransform.position);
		}
		else if (guiTexture.texture == rollOverTexture && _rope.active)
		{
			Simulation._drag_force += dragCut;
			Simulation._max_speed += speedCut;
			guiTexture.texture = normalTexture;
			StartCoroutine(destroyRope());
		}
	}
}
