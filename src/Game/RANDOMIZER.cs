/*
 * Fills the space ahead of the player with randomly placed, scaled and rotated cubes drawn from a
 * fixed pool. Start instantiates cubeNum cubes without colliders and pushes them onto a Stack.
 * Update keeps this object distance1 units ahead of the player on z. CubeLoop runs only when the
 * "Skin" preference is 0. Every 1/creationRate seconds (0.05 s at 20) it starts MoveCube zero to
 * three times. Each MoveCube pops a cube, places it around this object, and pushes it back after 2
 * s.
 */
using System;

[Serializable()]
public class RANDOMIZER : UnityEngine.MonoBehaviour
{
    public UnityEngine.CharacterController player1;
    private int distance1;
    public float size1;
    public float starttime;
    public float creationRate;
    public int cubeNum;
    public UnityEngine.GameObject cubeWithShader;
    private System.Collections.Stack cubeAvailable;
    private int currentCubeIndex;

    public RANDOMIZER()
    {
        distance1 = 900;
        size1 = 500;
        creationRate = 20;
        cubeNum = 77;
    }

    public virtual void Start()
    {
        this.starttime = UnityEngine.Time.realtimeSinceStartup;
        // The capacity is only an initial size. The pool holds exactly the cubeNum cubes created
        // below.
        this.cubeAvailable = new System.Collections.Stack(this.cubeNum);
        UnityEngine.Shader standardShader = UnityEngine.Shader.Find("Diffuse");
        int quality = UnityEngine.PlayerPrefs.GetInt("Quality");
        for (int i = 0; i < this.cubeNum; i++)
        {
            UnityEngine.GameObject cube = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.cubeWithShader, new UnityEngine.Vector3(0, 0, -100), UnityEngine.Quaternion.identity);
            // Removing the collider means the scenery cubes never block the player.
            UnityEngine.Object.Destroy(cube.collider);
            // At quality 1, the cubes switch to the Diffuse shader with no texture.
            if (quality == 1)
            {
                UnityEngine.Renderer rendererCube = cube.renderer;
                rendererCube.material.shader = standardShader;
                rendererCube.material.mainTexture = null;
            }
            
            this.cubeAvailable.Push(cube);
        }
        if (UnityEngine.PlayerPrefs.GetInt("Skin") == 0)
        {
            this.StartCoroutine(this.CubeLoop());
        }
    }

    public virtual void Update()
    {
        UnityEngine.Vector3 newPosition = this.transform.position;
        newPosition.z = this.player1.transform.position.z + this.distance1;
        this.transform.position = newPosition;
    }

    public virtual System.Collections.IEnumerator CubeLoop()
    {
        while (true)
        {
            // New cubes are skipped while the player moves backward at 1 unit/s or more.
            if (!(this.player1.velocity.z <= -1))
            {
                // The bound is re-evaluated with a fresh random value on each check, giving zero
                // to three starts. If the first check draws 0.5, the bound is 1.5 and i = 0
                // passes; the loop then continues only while later draws still exceed i/3.
                for (int i = 0; i < UnityEngine.Random.value * 3.0; i++)
                {
                    // Skipping when the pool is empty keeps Stack.Pop from throwing on an empty
                    // stack.
                    if (this.cubeAvailable.Count == 0)
                    {
                        continue;
                    }
                    
                    this.StartCoroutine(this.MoveCube());
                }
            }
            yield return new UnityEngine.WaitForSeconds(1 / this.creationRate);
        }
    }

    public virtual System.Collections.IEnumerator MoveCube()
    {
        UnityEngine.GameObject cube = (UnityEngine.GameObject) this.cubeAvailable.Pop();
        // Each axis offset is the difference of two random values, so the cube lands within ±100
        // on x, ±500 on y and ±5000 on z of this object.
        cube.transform.position = this.transform.position + new UnityEngine.Vector3(UnityEngine.Random.value * 100, UnityEngine.Random.value * 500, UnityEngine.Random.value * 5000) - new UnityEngine.Vector3(UnityEngine.Random.value * 100, UnityEngine.Random.value * 500, UnityEngine.Random.value * 5000);
        // Each scale component lies between -size1 and size1, so negative (mirrored) scales occur.
        cube.transform.localScale = new UnityEngine.Vector3(UnityEngine.Random.value * this.size1, UnityEngine.Random.value * this.size1, UnityEngine.Random.value * this.size1) - new UnityEngine.Vector3(UnityEngine.Random.value * this.size1, UnityEngine.Random.value * this.size1, UnityEngine.Random.value * this.size1);
        cube.transform.rotation = UnityEngine.Random.rotation;
        // The cube is not hidden. It stays where it was placed until it is popped again for reuse.
        yield return new UnityEngine.WaitForSeconds(2);
        this.cubeAvailable.Push(cube);
    }

    public virtual void Main()
    {
    }
}
