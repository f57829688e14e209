/*
 * Spawns two escort boats when the player's boat enters this trigger, and removes them after it
 * leaves. Start hides every child so that nothing shows until the boat arrives. OnTriggerEnter
 * calls getNPCs, which places each escort's parent at a spawn point, clones an escort prefab under
 * it, and turns on the path manager. OnTriggerExit starts endNPCs, which waits until the boat is
 * well clear, then destroys the clones and hides the children again. The npcsInstantiated list
 * links the two phases, and dontRun turns both triggers off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class NPCController : MonoBehaviour {
    private MoveBoat moveBoat;
    private SteeringAgentComponent steerAgent;
    private List<GameObject> npcsInstantiated;

    public PathManagerComponent pathManager;
    public PathTerrainComponent myTerrainComponent;

    public GameObject[] NPCParents;
    public GameObject[] NPCs;
    public Transform[] spawnPoints;

    public float maxAllowedDistance = 200;
    public bool dontRun = false;
    //=======================================================
    public void Start() {
        //Deactivate all children so that I can activate these later
        foreach (Transform child in transform.GetComponentsInChildren<Transform>()) {
            // GetComponentsInChildren also returns this object's own transform, so the loop hides
            // the controller too; the next step turns it back on.
            child.gameObject.active = false;
        }

        this.gameObject.active = true;

        npcsInstantiated = new List<GameObject>();
    }

    //=======================================================
    public void OnTriggerEnter(Collider hit) {
        if (dontRun) { return; }
        if (hit.gameObject.tag == "Boat") {
            //Get NPCs
            getNPCs();
        }
    }
    //=======================================================
    public void getNPCs() {
        // These four indices assume spawnPoints has at least four entries.
        int[] spawnPointsUsed = new int[] { 0, 1, 2, 3 };
        int[] npcOrder = RandFuncs.SampleRemove(NPCs.Length, 2);

        for (int i = 0; i < 2; i++) {
            // Reshuffled for each escort so each one tries the spawn points in its own random
            // order; the second escort passes over the point the first one took.
            RandFuncs.Shuffle(spawnPointsUsed);

            Vector3 tempNPCPos = NPCs[npcOrder[i]].transform.position;

            GameObject spawnedNPC;
            //=======
            if ((tempNPCPos - spawnPoints[spawnPointsUsed[0]].position).sqrMagnitude > maxAllowedDistance * maxAllowedDistance
                && (i == 0 || spawnPoints[spawnPointsUsed[0]].position != NPCParents[0].transform.position)) {
                NPCParents[i].transform.position = spawnPoints[spawnPointsUsed[0]].position;
            } else if ((tempNPCPos - spawnPoints[spawnPointsUsed[1]].position).sqrMagnitude > maxAllowedDistance * maxAllowedDistance
                && (i == 0 || spawnPoints[spawnPointsUsed[1]].position != NPCParents[0].transform.position)) {
                NPCParents[i].transform.position = spawnPoints[spawnPointsUsed[1]].position;
            } else if ((tempNPCPos - spawnPoints[spawnPointsUsed[2]].position).sqrMagnitude > maxAllowedDistance * maxAllowedDistance
                && (i == 0 || spawnPoints[spawnPointsUsed[2]].position != NPCParents[0].transform.position)) {
                NPCParents[i].transform.position = spawnPoints[spawnPointsUsed[2]].position;
            } else if ((tempNPCPos - spawnPoints[spawnPointsUsed[3]].position).sqrMagnitude > maxAllowedDistance * maxAllowedDistance
                && (i == 0 || spawnPoints[spawnPointsUsed[3]].position != NPCParents[0].transform.position)) {
                NPCParents[i].transform.position = spawnPoints[spawnPointsUsed[3]].position;
            }
            //=======
            spawnedNPC = Instantiate(NPCs[npcOrder[i]], NPCParents[i].transform.position, Quaternion.identity) as GameObject;
            npcsInstantiated.Add(spawnedNPC);
            spawnedNPC.transform.parent = NPCParents[i].transform;
        }

        //Deactivate the boats not picked
        for (int i = 2; i < NPCs.Length; i++) {
            // Every prefab after the first two picks in npcOrder is switched off.
            NPCs[npcOrder[i]].active = false;
        }

        pathManager.m_pathTerrainComponent = myTerrainComponent;

        pathManager.gameObject.active = true;
        // This turns on the controller and all of its children, including the new clones.
        this.gameObject.SetActiveRecursively(true);
    }
    //=======================================================
    public void OnTriggerExit(Collider hit) {
        if (dontRun) { return; }
        if (hit.gameObject.tag == "Boat") {
            //End NPC Management
            StartCoroutine_Auto(endNPCs());
        }
    }
    //=======================================================
    public IEnumerator endNPCs() {
        // The path manager stops at once, but the clones stay in the scene until the loop below
        // ends.
        pathManager.gameObject.active = false;
        // The check runs every 2 seconds and ends once the game is paused, the boat is more than
        // 30 units from the trigger's bounds (squared distance above 900), or docking starts.
        while (!Pause._IsGamePaused &&
        this.collider.bounds.SqrDistance(Simulation._boat.transform.position) <=
            30 * 30 && !Simulation._mode_docking) {
            yield return new WaitForSeconds(2);
        }//wait while not paused, still close and not docking
        //=======
        //Destroy all children before deactivating
        for (int i = 0; i < npcsInstantiated.Count; i++) {
            // The clone is detached before Destroy, which only takes effect at the end of the
            // frame. This keeps it out of the child sweep below.
            npcsInstantiated[i].transform.parent = null;
            Destroy(npcsInstantiated[i]);
        }
        npcsInstantiated.Clear();


        // This sweep includes the controller's own transform, so the controller ends up inactive
        // as well.
        Transform[] children = transform.GetComponentsInChildren<Transform>();
        foreach (Transform child in children) {
            child.gameObject.active = false;
        }
    }
}
