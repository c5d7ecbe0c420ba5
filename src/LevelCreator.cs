/*
 * Builds the level once at start by placing randomly chosen zone prefabs end to end along x under
 * worldZones. SetupLevel moves a spawn position forward and calls the two zone creators in a fixed
 * pattern: three xmit zones separated by runs of three small zones. After each zone it advances by
 * that zone type's configured length.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelCreator : MonoBehaviour
{
    public GameObject worldZones;
    public List<GameObject> xmitZonePrefabs = new List<GameObject>();
    public List<GameObject> smallZonePrefabs = new List<GameObject>();
    public float xmitZoneLength = 65;
    public float smallZoneLength = 25;

    // Start is called before the first frame update
    void Start()
    {
        SetupLevel();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SetupLevel()
    {
        Vector3 nextSpawnPos = worldZones.transform.position;
        Quaternion nextSpawnRot = Quaternion.identity;

        // With default lengths and worldZones at x 0, zones start at 60, 125, 150, 175, 200, 265,
        // 290, 315 and 340; the final advance to 405 is not used.
        nextSpawnPos.x += 60; // first is for intro
        CreateXmitZone(nextSpawnPos, nextSpawnRot, "XmitZone1");
        // Each advance should match the prefab's width along x; other values leave gaps or
        // overlaps between zones.
        nextSpawnPos.x += xmitZoneLength;
        CreateSmallZone(nextSpawnPos, nextSpawnRot, "SmallZone1");
        nextSpawnPos.x += smallZoneLength;
        CreateSmallZone(nextSpawnPos, nextSpawnRot, "SmallZone2");
        nextSpawnPos.x += smallZoneLength;
        CreateSmallZone(nextSpawnPos, nextSpawnRot, "SmallZone3");
        nextSpawnPos.x += smallZoneLength;
        CreateXmitZone(nextSpawnPos, nextSpawnRot, "XmitZone2");
        nextSpawnPos.x += xmitZoneLength;
        CreateSmallZone(nextSpawnPos, nextSpawnRot, "SmallZone4");
        nextSpawnPos.x += smallZoneLength;
        CreateSmallZone(nextSpawnPos, nextSpawnRot, "SmallZone5");
        nextSpawnPos.x += smallZoneLength;
        CreateSmallZone(nextSpawnPos, nextSpawnRot, "SmallZone6");
        nextSpawnPos.x += smallZoneLength;
        CreateXmitZone(nextSpawnPos, nextSpawnRot, "XmitZone3");
        nextSpawnPos.x += xmitZoneLength;
    }

    private void CreateXmitZone(Vector3 nextSpawnPos, Quaternion nextSpawnRot, string zoneName)
    {
        // The integer Random.Range excludes its maximum, so the index falls within the list. An
        // empty list makes the indexing below throw.
        int xmitZoneIndex = UnityEngine.Random.Range(0, xmitZonePrefabs.Count);
        GameObject currZone = Instantiate(xmitZonePrefabs[xmitZoneIndex], nextSpawnPos, nextSpawnRot);
        // Parenting to worldZones makes every zone move with that object. The rotation passed in
        // is always identity, which replaces the prefab's own rotation.
        currZone.transform.parent = worldZones.transform;
        currZone.transform.name = zoneName;
    }
    private void CreateSmallZone(Vector3 nextSpawnPos, Quaternion nextSpawnRot, string zoneName)
    {
        int smallZoneIndex = UnityEngine.Random.Range(0, smallZonePrefabs.Count);
        GameObject currZone = Instantiate(smallZonePrefabs[smallZoneIndex], nextSpawnPos, nextSpawnRot);
        currZone.transform.parent = worldZones.transform;
        currZone.transform.name = zoneName;
    }
}
