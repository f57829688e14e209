/*
 * Shows the platform and data path in this object's GUIText, then loads POWERBOAT-1.assetbundle
 * from a platform-dependent folder and instantiates its main asset at the origin as a static
 * display boat. The copy is tagged NPC, made kinematic and switched to SelfRotate with movement
 * and bobbing off, and its high model is turned on. Its BoatValues are read and a price computed
 * before the bundle is unloaded.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TestBundles : MonoBehaviour {

    public virtual void Start()
    {
        gameObject.GetComponent<GUIText>().text = Application.platform + "   " + Application.dataPath;
        StartCoroutine(LoadBoat());
    }
	
    public virtual string GetBaseUrl()
    {
        return Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor ? (Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer ? (Application.platform != RuntimePlatform.OSXPlayer && Application.platform != RuntimePlatform.WindowsPlayer ? "bundles/" : "file://" + Application.dataPath + "/../bundles/") : "../bundles/") : "file://" + Application.dataPath + "/../bundles/";
    }

    public virtual System.Collections.IEnumerator LoadBoat()
    {
        bool m_IsLoading = true;
        string fullUrl = GetBaseUrl() + "POWERBOAT-1.assetbundle";
        UnityEngine.WWW cachedDownload = new UnityEngine.WWW(fullUrl);
        // Yielding the WWW suspends the coroutine until the download finishes or fails.
        yield return cachedDownload;
        if (cachedDownload.error != null)
        {
            Debug.LogError(cachedDownload.error);
            cachedDownload.Dispose();
            cachedDownload = null;
            yield break;
        }

        // The bundle is taken before Dispose releases the download.
        AssetBundle currentBundle = cachedDownload.assetBundle;
        cachedDownload.Dispose();
        cachedDownload = null;
        if (currentBundle == null)
        {
            yield break;
        }

        GameObject go = currentBundle.mainAsset as GameObject;
        if (go != null)
        {
            GameObject nextboat = Instantiate(go, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            nextboat.tag = "NPC";
            nextboat.rigidbody.isKinematic = true;
            nextboat.GetComponent<SelfRotate>().enabled = true;
            nextboat.GetComponent<MoveBoat>().enabled = false;
            nextboat.GetComponent<BobbingBoat>().enabled = false;
            GameObject lod_version;
            // The high version is looked up in nextboat itself, where an inactive one is found too.
            Transform high = nextboat.transform.Find("Boat-High");
            if (high != null)
            {
                high.gameObject.SetActiveRecursively(true);
            }
            // GameObject.Find searches every active object in the scene by name, not only
            // nextboat.
            lod_version = GameObject.Find("Boat-Medium");
            if (lod_version != null)
            {
                lod_version.SetActiveRecursively(false);
            }

            lod_version = GameObject.Find("Boat-Low");
            if (lod_version != null)
            {
                lod_version.SetActiveRecursively(false);
            }

            BoatValues bv = nextboat.GetComponent<BoatValues>();
            // The stats are kept one below their stored values, while the price uses the raw cost
            // entry.
            int Boat_Speed = bv.boatValues[0] - 1;
            int Boat_Control = bv.boatValues[1] - 1;
            int Boat_Luxury = bv.boatValues[2] - 1;
            int Boat_Cost = bv.boatValues[3] - 1;
            int price = Simulation.Functions_inst.calculateBoatPrice(bv.boatValues[3]);
            string priceStr = price.ToString();
        }
        else
        {
            Debug.Log("Couldnt load Boat");
        }
        // The instantiated boat stays; the bundle is released so that it can be loaded again.
        currentBundle.Unload(false);
    }
}
