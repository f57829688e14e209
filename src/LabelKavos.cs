/*
 * Places its GUITexture in viewport space above its parent object each frame. A click throws a
 * Rope2 from that parent to whichever of the boat's PointA and PointB children is nearer, and cuts
 * Simulation's drag force and top speed by a fifth of the boat's base values. A later click while
 * the rope is active restores the recorded cuts and destroys the rope. OnEnable caches the
 * transforms and camera that Update uses.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LabelKavos : MonoBehaviour
{
	public Vector3 offset;

	public bool clampToScreen;

	public float clampBorderSize;

	private Camera cam;

	private Transform parentTransform;

	private Transform thisTransform;

	private Transform camTransform;

	private float maxSpeedReduction;

	private float maxDragReduction;

	// What this rope took off, less than the reduction where the value was clamped at zero.
	private float speedCut;

	private float dragCut;

	public Texture rollOverTexture;

	public Texture normalTexture;

	public GameObject _ropePrefab;

	public GameObject _rope;

	public AudioClip throwSound;

	private BoatValues bv;

	public LabelKavos()
	{
		offset = Vector3.up;
		clampBorderSize = 0.05f;
	}

	public virtual void OnEnable()
	{
		thisTransform = transform;
		parentTransform = transform.parent;
		cam = Simulation._camera_inner;
		camTransform = cam.transform;
		MoveBoat moveBoat = (MoveBoat)Simulation._boat.GetComponent(typeof(MoveBoat));
		maxSpeedReduction = moveBoat.b_MaxSpeed * 0.2f;
		maxDragReduction = moveBoat.b_DragForce * 0.2f;
		guiTexture.texture = normalTexture;
	}

	public virtual void Update()
	{
		if (Pause._IsGamePaused)
		{
			Vector3 position = thisTransform.position;
			position.y = -1000;
			thisTransform.position = position;
		}
		else
		{
			thisTransform.position = cam.WorldToViewportPoint(parentTransform.position + offset);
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

	public virtual void removeKavos(float param)
	{
		// The rope is torn down by this component's own coroutine, so the label must stay active
		// for it to finish; the texture and Simulation values are left as they are.
		if (_rope != null)
		{
			StartCoroutine(destroyRope());
		}
	}

	public virtual IEnumerator createRope()
	{
		AudioSource.PlayClipAtPoint(throwSound, transform.parent.position);
		_rope = Instantiate(_ropePrefab, transform.position, Quaternion.identity) as GameObject;
		// Rope2 is configured a frame after instantiation, by which point any Start on it has run.
		yield return null;
		Rope2 rope_script = _rope.GetComponent<Rope2>();
		rope_script.PointA = transform.parent.gameObject;
		// Squared distances keep the same order as real ones without a square root, and a tie
		// picks PointB; with dist1 9 and dist2 16, PointA is used.
		float dist1 = (transform.parent.gameObject.transform.position - Simulation._boat.transform.Find("PointA").transform.position).sqrMagnitude;
		float dist2 = (transform.parent.gameObject.transform.position - Simulation._boat.transform.Find("PointB").transform.position).sqrMagnitude;
		if (!(dist1 >= dist2))
		{
			rope_script.PointB = Simulation._boat.transform.Find("PointA").gameObject;
		}
		else
		{
			rope_script.PointB = Simulation._boat.transform.Find("PointB").gameObject;
		}
		rope_script.RebuildRope();
	}

	public virtual IEnumerator destroyRope()
	{
		Rope2 rope_script = _rope.GetComponent<Rope2>();
		rope_script.DestroyRope();
		yield return null;
		UnityEngine.Object.Destroy(transform.parent.gameObject.GetComponent<LineRenderer>());
		UnityEngine.Object.Destroy(_rope);
		// _rope is cleared only after the frame wait; after a lift, clicks in between do nothing
		// because the texture is already normal.
		_rope = null;
	}

	public virtual void OnMouseUp()
	{
		audio.Play();
		if (_rope == null)
		{
			// createRope runs synchronously up to its first yield, so the throw sound plays and
			// _rope is set before the cuts below, and a repeat click sees a rope.
			StartCoroutine(createRope());
			// Each cut is the smaller of the full reduction and the current value: a max speed of
			// 1 with a reduction of 3 drops to 0 and records 1.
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
		}
		else if (guiTexture.texture == rollOverTexture && _rope.active)
		{
			guiTexture.texture = normalTexture;
			Simulation._drag_force += dragCut;
			Simulation._max_speed += speedCut;
			StartCoroutine(destroyRope());
		}
	}
}
