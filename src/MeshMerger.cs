/*
 * Merges the meshes of several MeshFilters into one mesh that a SkinnedMeshRenderer, added to this
 * object, draws. Each source transform becomes a bone, so every part still follows its own
 * transform. Start gathers the filters, sizes the combined arrays from the vertex and index
 * totals, copies the data of each mesh in turn, hides the original MeshRenderers and assigns the
 * material.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
	
	public MeshFilter[] meshFilters;
	public Material material;
	
	// Use this for initialization
	void Start ()
	{
		// An empty inspector array means every MeshFilter on this object and its children is used.
		if(meshFilters.Length == 0) {
			Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
			
			
			meshFilters = new MeshFilter[filters.Length];

			int i = 0;
			foreach(Component c in filters) {
				meshFilters[i++] = (MeshFilter)c;
			}
		}
		
		
		
		int vertsSum = 0;
		int trisSum = 0;
		foreach(MeshFilter mf in meshFilters) {
			vertsSum += mf.mesh.vertices.Length;
			trisSum += mf.mesh.triangles.Length;
			
			// Only the first filter can supply the material, since it is no longer null on later
			// passes.
			if(material == null)
				material = mf.gameObject.renderer.material;
		}

		
		Vector3[] vertices = new Vector3[vertsSum];
		Vector3[] normals = new Vector3[vertsSum];
		Transform[] bones = new Transform[meshFilters.Length];
		Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
		BoneWeight[] weights = new BoneWeight[vertsSum];
		int[] triangles = new int[trisSum];
		Vector2[] uvs = new Vector2[vertsSum];
		
		int vertsDone = 0;
		int normsDone = 0;
		int trisDone = 0;
		int uvVVsDone = 0;
		int boneIndex = 0;
		foreach(MeshFilter mf in meshFilters) {
			
			
			int[] meshTris = mf.mesh.triangles;
			for(int i = 0; i < meshTris.Length; i++) {
				// Indices are shifted by the number of vertices already copied; after a 24-vertex
				// mesh, index 0 of the next mesh becomes 24.
				triangles[trisDone++] = meshTris[i] + vertsDone;
			}
			
			
			bones[boneIndex] = mf.transform;
			// An identity bind pose and a weight of 1 to a single bone place each vertex by its
			// source transform alone.
			bindPoses[boneIndex] = Matrix4x4.identity;
			
			Vector3[] meshVerts = mf.mesh.vertices;
			for(int i = 0; i < meshVerts.Length; i++) {
				weights[vertsDone].weight0 = 1;
				weights[vertsDone].boneIndex0 = boneIndex;
				vertices[vertsDone++] = meshVerts[i];
			}
			
			Vector3[] meshNormals = mf.mesh.normals;
			for(int i = 0; i < meshNormals.Length; i++) 
				normals[normsDone++] = meshNormals[i];
			
			Vector2[] meshUVs = mf.mesh.uv;
			for(int i = 0; i < meshUVs.Length; i++)
				uvs[uvVVsDone++] = meshUVs[i];
			// The normal and UV counters are reset to the vertex count, so a mesh with fewer
			// normals or UVs leaves defaults and the next mesh stays aligned.
			normsDone = uvVVsDone = vertsDone;

			boneIndex++;
			
			MeshRenderer mr = mf.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
			if(mr)
				mr.enabled = false;
		}
		Mesh m = new Mesh();
		m.name = gameObject.name;
		m.vertices = vertices;
		m.normals = normals;
		m.boneWeights = weights;
		m.uv = uvs;
		m.triangles = triangles;
		m.bindposes = bindPoses;
		
		SkinnedMeshRenderer smr = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
		smr.sharedMesh = m;
		smr.bones = bones;
		
		renderer.material = material;
		
	}
}
