/*
 * Keeps a trigger volume on the player's boat and, while an object on the PirateActor layer stays
 * inside it, hurts the player with sounds, a spawned effect and a camera shake. OnTriggerStay
 * paces this by frame count: a laugh every 220th frame, and a break sound plus the damage
 * coroutine every 12th frame. Both sound paths move and reuse the one shared collision-sound
 * AudioSource, and the effect field limits damage to one live effect at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class SafeZone : MonoBehaviour
{
    private Transform tr;
    private GameObject effect = null;

    public AudioClip break1sound;
    public AudioClip break2sound;
    public AudioClip laughsound;

    public GameObject fxPrefab;

    public virtual void OnEnable()
    {
        //store references to transform (optimization)
        tr = transform;
    }

    public virtual void Update()
    {
        //keeps the the trigger around the the player
        if (Simulation._boat == null)
            return;

        Transform boat_tr = Simulation._boat.transform;

        // Without a boat the zone stays where it last was; otherwise it follows the boat every
        // frame.
        tr.position = boat_tr.position;
    }


    public virtual void OnTriggerStay(Collider hit)
    {
        // If someone's in the safe zone...
        if (hit.gameObject.layer == LayerMask.NameToLayer("PirateActor"))
        {

            // Do laughs
            if (Time.frameCount % 220 == 0)
                LaughSound(transform.position);

            // damage the player with a random sound and random damage
            if (Time.frameCount % 12 == 0)
            {
                // Integer Random.Range excludes its upper bound, so the sound plays from -3 to 3
                // units along the camera's right axis.
                StartCoroutine(CollisionSound(Random.value, Simulation._camera.transform.TransformPoint(Random.Range(-3, 4), 0, 0)));
                StartCoroutine(fx());

            }
        }
    }

    public virtual IEnumerator ShakeCamera(float magnitude)
    {
        Transform cam = Camera.main.transform;
        float shakeInt = 12.0f;

        // The intensity only nears zero, so the shake ends once it is below 0.1.
        while (shakeInt > 0.1f)
        {
            // Each frame scales the intensity by 1 - 10 * deltaTime; at 60 fps that is about 0.83,
            // so from 12 it falls under 0.1 in about 27 frames, near half a second.
            shakeInt -= 10 * shakeInt * Time.deltaTime;
            Quaternion rot = cam.rotation;
            rot.x += Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            cam.rotation = rot;
            rot = cam.rotation;
            rot.y += Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            cam.rotation = rot;
            rot = cam.rotation;
            rot.z += Random.Range(-magnitude * shakeInt, magnitude * shakeInt);
            cam.rotation = rot;
            yield return null;
        }
    }

    public virtual IEnumerator fx()
    {
        // After Destroy, Unity's null check on effect reads true, so the next call can deal damage
        // again.
        if (effect != null)
            yield break;

        // Integer Random.Range gives 30 to 59 damage, applied once for each spawned effect.
        Simulation._player_damage = Simulation.Functions_inst.playerDamage(Random.Range(30, 60));
        //start flood water fx
        effect = Instantiate(fxPrefab, transform.position, Quaternion.identity) as GameObject;
        StartCoroutine(ShakeCamera(0.01f));
        yield return new WaitForSeconds(Random.Range(1.6f, 4.0f));
        Destroy(effect);
    }

    public virtual IEnumerator CollisionSound(float rand, Vector3 position)
    {
        Simulation._collision_snd.transform.position = position;
        AudioSource source = Simulation._collision_snd.GetComponent<AudioSource>();
        if (source.isPlaying)
            yield break;
   
        if (rand < 0.5f)
            source.clip = break1sound;
        else
            source.clip = break2sound;
        yield return new WaitForSeconds(0.5f);

        // Again after the delay: one started within it may be playing by now.
        if (source.isPlaying)
            yield break;
        source.Play();
    }

    public virtual void LaughSound(Vector3 position)
    {
        Simulation._collision_snd.transform.position = position;
        AudioSource source = Simulation._collision_snd.GetComponent<AudioSource>();

        // Play runs without checking isPlaying, so a laugh cuts off a break sound on the shared
        // source.
        source.clip = laughsound;

        source.Play();
    }

    public virtual void Main()
    {
    }
}
