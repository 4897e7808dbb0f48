// A plain stand-in for the Edelweiss decal system asset: it keeps the projectors, and the geometry
// each one lies on, that it is handed; it cuts and draws no mesh.
using System.Collections.Generic;
using UnityEngine;

namespace Edelweiss.DecalSystem
{
	public class DS_Decals : MonoBehaviour
	{
		public Rect[] uvRectangles;
		public List<DecalProjector> projectors = new();
		public Transform CachedTransform => transform;
		public void UpdateDecalsMeshes(DecalsMesh decalsMesh)
		{
			projectors = new List<DecalProjector>(decalsMesh.projectors);
			var newest = projectors[projectors.Count - 1];
			Debug.Log($"{gameObject} shows {projectors.Count} decals, the newest at {newest.position} uv {newest.uv1RectangleIndex} on {newest.geometry[0]}");
		}
	}

	public class DecalProjector(Vector3 position, Quaternion rotation, Vector3 scale, float cullingAngle, float meshOffset, int uv1RectangleIndex, int uv2RectangleIndex)
	{
		public Vector3 position = position, scale = scale;
		public Quaternion rotation = rotation;
		public float cullingAngle = cullingAngle, meshOffset = meshOffset;
		public int uv1RectangleIndex = uv1RectangleIndex, uv2RectangleIndex = uv2RectangleIndex;
		public List<object> geometry = new();
	}

	public class DecalsMesh
	{
		public List<DecalProjector> projectors = new();
		public DecalsMesh(DS_Decals decals) { }
		public void AddProjector(DecalProjector projector) => projectors.Add(projector);
		public void RemoveProjector(DecalProjector projector) => projectors.Remove(projector);
		// The geometry goes to the newest projector.
		public void Add(Mesh mesh, Matrix4x4 worldToMeshMatrix, Matrix4x4 meshToWorldMatrix) => projectors[projectors.Count - 1].geometry.Add(mesh);
		public void Add(Terrain terrain, Matrix4x4 terrainToDecalsMatrix) => projectors[projectors.Count - 1].geometry.Add(terrain);
		public void OffsetActiveProjectorVertices() { }
	}

	public class DecalsMeshCutter { public void CutDecalsPlanes(DecalsMesh decalsMesh) { } }

	public static class ProjectorRotationUtility
	{
		// Turns the projector's Y axis back along forward.
		public static Quaternion ProjectorRotation(Vector3 forward, Vector3 upward)
		{
			var f = forward.normalized;
			var pitch = -System.Math.Asin(f.y) * 180 / System.Math.PI;
			var yaw = System.Math.Atan2(f.x, f.z) * 180 / System.Math.PI;
			return Quaternion.Euler((float)pitch, (float)yaw, 0) * Quaternion.Euler(-90, 0, 0);
		}
	}
}
