/*
 * At startup, every mesh on layer 24 that has a renderer is rebuilt so that no two triangles share
 * a vertex, and all such meshes get one shared copy of the RenderTextureEdges material. While
 * bShowFPS is set, a smoothed frame rate is logged every 16 frames.
 */
using UnityEngine;

public class UpdateGeoForMobile : MonoBehaviour {

	public static Material wireframeMaterial;

	private int framecount;
	private float avg_fps;
	public bool bShowFPS = true;

	void Start () {

		UpdateAllGeo();
	
	}
	

	void Update () {

		if( bShowFPS )
		{
			framecount ++;
	    	// Moves the average 30% toward this frame's rate, e.g. average 60 and a 30 fps frame
	    	// gives 51.
	    	avg_fps = Mathf.Lerp(avg_fps, 1.0f/Time.deltaTime, 0.3f);

		   	if(framecount > 15)
		   	{
		   		Debug.Log( "FPS: " + avg_fps );
		   		framecount = 0;
		   	}
		}

	}

	public static void UpdateAllGeo() {
			
			// A fresh instance is made on each call and shared by every matching renderer.
			wireframeMaterial = (Material)Instantiate( Resources.Load("RenderTextureEdges", typeof(Material)) );

			MeshFilter[] meshFilters = FindObjectsOfType(typeof(MeshFilter)) as MeshFilter[];

			foreach (MeshFilter meshFilter in meshFilters) {

				Renderer r = meshFilter.GetComponent<Renderer>();
				if (r && r.gameObject.layer == 24) {
				
					UnitizeMesh( meshFilter );
					r.sharedMaterial = wireframeMaterial;

				}
			}

		}

	 static void UnitizeMesh(MeshFilter meshfilter) {

			
			Debug.Log( meshfilter.mesh );
            // Reading mesh gives this filter its own mesh instance, so the shared asset is left
            // unchanged.
            Mesh mesh = meshfilter.mesh;

            int len = mesh.triangles.Length;


            Vector3[] vertices = mesh.vertices;
            // Each triangle corner gets its own vertex, e.g. 24 vertices and 36 indices become 36
            // vertices.
            Vector3[] newVertices = new Vector3[ len ];
                        
            int[] indices = new int[ len ];
            Vector2[] uvs = new Vector2[ len ];

            int[] triangles = mesh.triangles;

            int newTriangleIndex = 0;

            for (int i = 0; i < (triangles.Length); i += 3) {
                    int v1 = triangles[i+0];
                    int v2 = triangles[i+1];
                    int v3 = triangles[i+2];

                    int a = newTriangleIndex + 0;
                    int b = newTriangleIndex + 1;
                    int c = newTriangleIndex + 2;

                    // Every triangle gets these same three corner UVs, whatever its original UVs
                    // were.
                    uvs[ a ] = new Vector2(0,0);
                    uvs[ b ] = new Vector2(1,0);
                    uvs[ c ] = new Vector2(0,1);

                    newVertices[ a ] = vertices[ v1 ];
                    newVertices[ b ] = vertices[ v2 ];
                    newVertices[ c ] = vertices[ v3 ];
                    
                    indices[ i+0 ] = a;
                    indices[ i+1 ] = b;
                    indices[ i+2 ] = c;

                    newTriangleIndex += 3;

                    
                }
            // Vertices are assigned before triangles so that the new indices, up to len-1, are in
            // range when set.
            mesh.vertices = newVertices;
            mesh.uv = uvs;
            mesh.triangles = indices; 

            mesh.Optimize();
	}

}
