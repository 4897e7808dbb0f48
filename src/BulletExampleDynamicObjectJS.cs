/*
 * Gives its object a decals copy of its own, made in Start, which must run before any call here;
 * each AddDecalProjector call adds one projector on this object's mesh, cuts the set and hands the
 * decals mesh, with every projector so far, to that copy.
 */
using Edelweiss.DecalSystem;
using UnityEngine;

[System.Serializable]
public class BulletExampleDynamicObjectJS : MonoBehaviour
{
	public GameObject decalsPrefab;
	
	private DS_Decals m_Decals;
	
	private DecalsMesh           m_DecalsMesh;
	private DecalsMeshCutter     m_DecalsMeshCutter;
		
	public float   decalProjectorOffset = 0.5f;
	public Vector3 decalScale           = new Vector3(0.2f, 2.0f, 0.2f);
	public float   cullingAngle         = 90.0f;
	public float   meshOffset           = 0.001f;
	
	public void Start()
	{
		var go = (GameObject)Object.Instantiate(decalsPrefab);
		m_Decals = go.GetComponentInChildren<DS_Decals>();
		m_DecalsMesh       = new DecalsMesh(m_Decals);
		m_DecalsMeshCutter = new DecalsMeshCutter();
	}
	
	/// <summary>
	/// Held in this object's own space, so the decal stays on the object when it moves.
	/// </summary>
	public void AddDecalProjector(Ray ray, RaycastHit hit)
	{
		var meshCollider = GetComponent<MeshCollider>();
		var mesh = meshCollider != null ? meshCollider.sharedMesh : GetComponent<MeshFilter>().sharedMesh;
		
		// Example: a hit at x -40.5, an offset of 0.5 along +x and the crate at x -40 give world x
		// -41, which is local x -1.
		var position = transform.worldToLocalMatrix.MultiplyPoint(hit.point - decalProjectorOffset*ray.direction.normalized);
		var rotation = ProjectorRotationUtility.ProjectorRotation(ray.direction, Vector3.up) * Quaternion.Euler(0, Random.Range(0.0f, 360.0f), 0);
		var decalProjector = new DecalProjector(position, Quaternion.Inverse(transform.rotation) * rotation, decalScale, cullingAngle, meshOffset, 0, 0);
		m_DecalsMesh.AddProjector(decalProjector);
		// Identity matrices, as the projector already lies in the mesh's own space.
		m_DecalsMesh.Add(mesh, Matrix4x4.identity, Matrix4x4.identity);
		
		m_DecalsMeshCutter.CutDecalsPlanes(m_DecalsMesh);
		m_DecalsMesh.OffsetActiveProjectorVertices();
		m_Decals.UpdateDecalsMeshes(m_DecalsMesh);
	}
}
