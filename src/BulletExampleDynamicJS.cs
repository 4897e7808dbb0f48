/*
 * On Fire1, casts a ray through the centre of the main camera's view. When it hits something
 * without a rigidbody, it places a decal projector just in front of the hit point, facing along
 * the camera's forward and given a random spin. Terrain and mesh geometry are fed into a shared
 * DecalsMesh, which is cut, offset and pushed to the DS_Decals instance that Start spawns from
 * decalsPrefab. Hits on rigidbodies go to a BulletExampleDynamicObjectJS component instead. At
 * most 50 projectors are kept, and the oldest is dropped first.
 */
using System.Collections.Generic;
using Edelweiss.DecalSystem;
using UnityEngine;

[System.Serializable]
public class BulletExampleDynamicJS : MonoBehaviour
{
	public GameObject decalsPrefab;
	
	private DS_Decals m_Decals;
	/// <summary>
	/// Captured once in Start, so if the decals object moves later, that movement is not used when
	/// terrain is mapped into decal space.
	/// </summary>
	private Matrix4x4 m_WorldToDecalsMatrix;
	
	/// <summary>
	/// Kept in creation order, so index 0 is the oldest projector and is the one evicted when the
	/// count reaches 50.
	/// </summary>
	private List<DecalProjector> m_DecalProjectors   = new List<DecalProjector>();
	private DecalsMesh           m_DecalsMesh;
	private DecalsMeshCutter     m_DecalsMeshCutter;
		
	public float   decalProjectorOffset = 0.5f;
	public Vector3 decalScale           = new Vector3(0.2f, 2.0f, 0.2f);
	public float   cullingAngle         = 90.0f;
	public float   meshOffset           = 0.001f;
	
	private int m_UVRectangleIndex;
	/// <summary>
	/// Cycles through the decals' uvRectangles; with 3 rectangles it goes 0, 1, 2, 0. It only
	/// advances after a decal has been built.
	/// </summary>
	private void NextUVRectangleIndex()
	{
		m_UVRectangleIndex++;
		if (m_UVRectangleIndex >= m_Decals.uvRectangles.Length)
			m_UVRectangleIndex = 0;
	}
				
	public void Start()
	{
		var go = (GameObject)Object.Instantiate(decalsPrefab);
		m_Decals = go.GetComponentInChildren<DS_Decals>();
		if (m_Decals == null)
		{
			Debug.LogError("The 'decalsPrefab' does not contain a 'DS_Decals' instance!");
			return;
		}
		
		m_DecalsMesh       = new DecalsMesh(m_Decals);
		m_DecalsMeshCutter = new DecalsMeshCutter();
		m_WorldToDecalsMatrix = m_Decals.CachedTransform.worldToLocalMatrix;
	}
	
	public void Update()
	{
		if (Input.GetButtonDown("Fire1"))
		{
			var ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
			var hit = new RaycastHit();
			
			if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
					if (hit.rigidbody == null)
					{								
						// Eviction runs before the hit surface is checked, so a shot at a surface
						// that yields no decal can still remove the oldest one.
						if (m_DecalProjectors.Count >= 50)
						{
							var decalProjector = m_DecalProjectors[0];
							m_DecalProjectors.RemoveAt(0);
							m_DecalsMesh.RemoveProjector(decalProjector);
						}
						
						// Steps back along the ray from the hit point; with the default offset the
						// projector sits 0.5 units toward the camera.
						var position = hit.point - decalProjectorOffset*ray.direction.normalized;
						var rotation = ProjectorRotationUtility.ProjectorRotation(Camera.main.transform.forward, Vector3.up);
						// Adds a random 0 to 360 degree turn about the y axis to the projector
						// orientation.
						var randRotation = Quaternion.Euler(0, Random.Range(0.0f, 360.0f), 0);
						rotation *= randRotation;
						
						var terrain = hit.collider as TerrainCollider;
						if (terrain != null)
						{
							var unityTerrain = terrain.GetComponent<Terrain>();
							if (unityTerrain != null)
							{
								var decalProjector = new DecalProjector(position, rotation, decalScale, cullingAngle, meshOffset, m_UVRectangleIndex, m_UVRectangleIndex);
								m_DecalProjectors.Add(decalProjector);
								m_DecalsMesh.AddProjector(decalProjector);
								
								// Places the terrain by position only, with no rotation and unit
								// scale, then maps it into the decals object's local space.
								var localToWorldMatrix = m_WorldToDecalsMatrix * Matrix4x4.TRS(unityTerrain.transform.position, Quaternion.identity, Vector3.one);
								m_DecalsMesh.Add(unityTerrain, localToWorldMatrix);
								
								// Both branches cut, then offset the active projector's vertices,
								// then upload, and only after that advance the UV index.
								m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
								m_DecalsMesh.OffsetActiveProjectorVertices();
								m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
								
								NextUVRectangleIndex();
							}
							else
								Debug.Log("Terrain is null!");
						}
						else
						{
							var meshCollider = hit.collider.GetComponent<MeshCollider>();
							var meshFilter   = hit.collider.GetComponent<MeshFilter>();
							
							if (meshCollider != null || meshFilter != null)
							{
								Mesh mesh = null;
								// When both exist, the MeshCollider's shared mesh is used rather
								// than the MeshFilter's.
								if (meshCollider != null)
									mesh = meshCollider.sharedMesh;
								else if (meshFilter != null)
									mesh = meshFilter.sharedMesh;
								
								if (mesh != null)
								{
									var decalProjector = new DecalProjector(position, rotation, decalScale, cullingAngle, meshOffset, m_UVRectangleIndex, m_UVRectangleIndex);
									m_DecalProjectors.Add(decalProjector);
									m_DecalsMesh.AddProjector(decalProjector);
									
									var worldToLocal = hit.collider.transform.worldToLocalMatrix;
									var localToWorld = hit.collider.transform.localToWorldMatrix;
									m_DecalsMesh.Add(mesh, worldToLocal, localToWorld);
									
									m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
									m_DecalsMesh.OffsetActiveProjectorVertices();
									m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
									
									NextUVRectangleIndex();
								}
							}
						}
					}
					else
					{
						var bulletExampleDynamicObject = hit.collider.GetComponent<BulletExampleDynamicObjectJS>();
						if (bulletExampleDynamicObject != null)
							bulletExampleDynamicObject.AddDecalProjector(ray, hit);
					}
			}
		}
	}
}
