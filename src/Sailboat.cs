/*
 * Animates a sailboat's sails from static state shared with Navigate. Each frame, Update turns the
 * main sail toward Navigate._new_sails_turn. When the static _tack is 1 or -1, Update also starts
 * a tack that mirrors both sails' z scale to the other side and then stores that side in
 * Navigate._boat_animation as 1 or 2. OnEnable moves the sails to the side already stored there.
 * adjust_sails maps _boat_animation to SailsMorpher animations, and _sailsState keeps each
 * animation from starting more than once.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Sailboat : MonoBehaviour
{
	[NonSerialized]
	public static int _tack = 0;

	[NonSerialized]
	public static int _sailsState = 0;
	private Transform tr;
	private float sails_turn = 0;
	private Transform _mainsail;
	private Transform sailBACK;
	private Transform sailFRONT;
	private SailsMorpher frontSail;
	private SailsMorpher backSail;
	/// <summary>
	/// Z-scale limits for the sail swing; revertSails drives each sail between minus and plus its
	/// limit, mirroring it across the boat.
	/// </summary>
	private float frontSail_Pos = 0.013833f;
	private float backSail_Pos = 1.803622f;
	private AudioSource sailsDown_snd;

	public Sailboat()
	{
	}

	public virtual void OnEnable()
	{
		_sailsState = 0;
		sails_turn = 0;
		tr = transform;
		sailsDown_snd = transform.Find( "Audio - SailsDown" ).GetComponent<AudioSource>();
		_mainsail = transform.Find( "MainSail" ).transform;
		if ( _mainsail == null )
		{
			Debug.Log( "_mainsail not found" );
		}
		sailBACK = transform.Find( "MainSail/BackSail" ).transform;
		if ( sailBACK == null )
		{
			Debug.Log( "sailBACK not found" );
		}
		sailFRONT = transform.Find( "FrontSail" ).transform;
		if ( sailFRONT == null )
		{
			Debug.Log( "sailFRONT not found" );
		}
		frontSail = sailFRONT.gameObject.GetComponent<SailsMorpher>();
		backSail = sailBACK.gameObject.GetComponent<SailsMorpher>();
		// Value 1 puts the sails on the negative side and 2 on the positive side, matching what
		// perform_tack records.
		if ( Navigate._boat_animation == 1 )
		{
			StartCoroutine( revertSails( - 1 ) );
		}
		if ( Navigate._boat_animation == 2 )
		{
			StartCoroutine( revertSails( 1 ) );
		}
	}

	public virtual void Update()
	{
		if ( _tack != 0 )
		{
			// perform_tack clears _tack before its first yield, so only one coroutine starts for
			// each request. A swing still under way is stopped first, or the two would push the
			// sails against each other and neither would end.
			StopAllCoroutines();
			StartCoroutine( perform_tack() );
		}
		turn_mast();
	}

	public virtual IEnumerator revertSails( object dir )
	{
		var frontMoving = true;
		var backMoving = true;
		while ( frontMoving || backMoving )
		{
			// Only 1 and -1 move the sails; each sail stops at or just past its limit, and the
			// loop ends once both have stopped.
			if ( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( dir, 1 ) )
			{
				if ( sailFRONT.localScale.z < frontSail_Pos )
				{
					Vector3 frontScale = sailFRONT.localScale;
					frontScale.z = sailFRONT.localScale.z + 0.07f * Time.deltaTime;
					sailFRONT.localScale = frontScale;
				}
				else
				{
					frontMoving = false;
				}
				if ( sailBACK.localScale.z < backSail_Pos )
				{
					Vector3 backScale = sailBACK.localScale;
					// At 3 per second the back sail crosses from -1.803622 to 1.803622 in about
					// 1.2 s, and the front sail at 0.07 per second takes about 0.4 s.
					backScale.z = sailBACK.localScale.z + 3 * Time.deltaTime;
					sailBACK.localScale = backScale;
				}
				else
				{
					backMoving = false;
				}
			}
			else
			{
				if ( Boo.Lang.Runtime.RuntimeServices.EqualityOperator( dir, - 1 ) )
				{
					if ( sailFRONT.localScale.z > - frontSail_Pos )
					{
						Vector3 frontScale = sailFRONT.localScale;
						frontScale.z = sailFRONT.localScale.z - 0.07f * Time.deltaTime;
						sailFRONT.localScale = frontScale;
					}
					else
					{
						frontMoving = false;
					}
					if ( sailBACK.localScale.z > - backSail_Pos )
					{
						Vector3 backScale = sailBACK.localScale;
						backScale.z = sailBACK.localScale.z - 3 * Time.deltaTime;
						sailBACK.localScale = backScale;
					}
					else
					{
						backMoving = false;
					}
				}
			}
			yield return null;
		}
		yield break;
	}

	public virtual void turn_mast()
	{
		// Eases toward the target at 6 degrees per second, added to a 270 base yaw; at 60 fps each
		// step is 0.1, and within 0.2 the value snaps to the target.
		if ( sails_turn > Navigate._new_sails_turn )
		{
			sails_turn -= 6 * Time.deltaTime;
			_mainsail.localRotation = Quaternion.Euler( 0, 270 + sails_turn, 0 );
		}
		if ( sails_turn < Navigate._new_sails_turn )
		{
			sails_turn += 6 * Time.deltaTime;
			_mainsail.localRotation = Quaternion.Euler( 0, 270 + sails_turn, 0 );
		}
		if ( Mathf.Abs( sails_turn - Navigate._new_sails_turn ) <= 0.2f )
		{
			sails_turn = Navigate._new_sails_turn;
		}
	}

	public virtual IEnumerator perform_tack()
	{
		if ( _tack == 1 )
		{
			_tack = 0;
			// Waits for the swing to end, so _boat_animation changes only after the sails have
			// crossed.
			yield return StartCoroutine( revertSails( - 1 ) );
			Navigate._boat_animation = 1;
		}
		else
		{
			if ( _tack == - 1 )
			{
				_tack = 0;
				yield return StartCoroutine( revertSails( 1 ) );
				Navigate._boat_animation = 2;
			}
		}
		yield break;
	}

	public virtual void adjust_sails()
	{
		// These coroutines run on the SailsMorpher components, so StopAllCoroutines in Update does
		// not stop them.
		if ( ! frontSail.gameObject.active )
		{
			return;
		}
		{
			// A _boat_animation value other than 0, 1, 2, 10 or 11 starts nothing.
			if ( Navigate._boat_animation == 10 && _sailsState != 1 )
			{
				sailsDown_snd.Play();
				frontSail.StartCoroutine( frontSail.Animate( "SailsDown" ) );
				backSail.StartCoroutine( backSail.Animate( "SailsDown" ) );
				_sailsState = 1;
			}
			else
			{
				if ( Navigate._boat_animation == 11 && _sailsState != 8 )
				{
					sailsDown_snd.Play();
					frontSail.StartCoroutine( frontSail.Animate( "SailsUp" ) );
					backSail.StartCoroutine( backSail.Animate( "SailsUp" ) );
					_sailsState = 8;
				}
				else
				{
					if ( Navigate._boat_animation == 0 && _sailsState != 2 )
					{
						frontSail.StartCoroutine( frontSail.Animate( "InIronsF" ) );
						backSail.StartCoroutine( backSail.Animate( "InIronsB" ) );
						_sailsState = 2;
					}
					else
					{
						if ( ( Navigate._boat_animation == 1 || Navigate._boat_animation == 2 ) )
						{
							if ( _sailsState != 3 )
							{
								frontSail.StartCoroutine( frontSail.Animate( "Sails" ) );
								backSail.StartCoroutine( backSail.Animate( "Sails" ) );
								_sailsState = 3;
							}
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
