using UnityEngine;

public static class _roomItemSpawnAnim 
{
    /// <summary>
    /// Both fields load the same particle prefab when the class is first used.
    /// </summary>
    public static GameObject dustPrefab = Resources.Load("Prefabs/particle/par_levelup") as GameObject;
    public static GameObject dustPrefab_des = Resources.Load("Prefabs/particle/par_levelup") as GameObject;

   

    public static void DoDestoryRoomAnimation( this Transform  parent)
    {
        foreach (Transform t in parent)
        {
            if (t.tag == "Room")
            {
                // The dust is placed where the room was, not under it, so it outlives the room.
                // Destroy is deferred to the end of the frame, so it does not disturb this loop.
                GameObject dust = Object.Instantiate(dustPrefab_des, t.position, t.rotation);
                dust.GetComponent<ParticleSystem>().Play();
                Object.Destroy(t.gameObject);
            }
        }
    }



    public static void DoSpawnRoomAnimation(this string  itemName, Transform parent)
    {
        Debug.Log("itemName"+itemName);
        // Resources.Load returns null for an unknown name, and Instantiate then throws.
        GameObject thisItemprefab = Resources.Load("Prefabs/RoomPre/" + itemName) as GameObject;
        GameObject spawnedItem = Object.Instantiate(thisItemprefab, parent);

        foreach (Transform t in spawnedItem.transform)
        {
            if (t.tag == "RoomItems")
            {
                GameObject dust = Object.Instantiate(dustPrefab, t.position, t.rotation);
                dust.transform.SetParent(t);
                dust.transform.localScale = Vector3.one;
                dust.GetComponent<ParticleSystem>().Play();
            }
        }
    }



}
