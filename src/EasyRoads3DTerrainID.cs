/*
 * Unity component holding one public string field and no behaviour.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {
	public string terrainid;
}
