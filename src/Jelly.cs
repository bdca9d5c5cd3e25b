using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A point mass in the jelly: springs to its Adj neighbours with matching rest lengths in
/// ReposePos, damped by C.
/// </summary>
public class VertexStruct
{
    public Vector3 CurrentPos { get; set; }
    public Vector3 PrevPos { get; set; }

    private Vector3 CurrentForce;

    public Vector3 Speed { get; set; }
    public Vector3 PrevSpeed { get; set; }

    public float K { get; set; }

    public List<VertexStruct> Adj { get; set; }

    public List<float> ReposePos { get; set; }

    public bool Grounded { get; set; }

    public float C { get; set; }

    public Vector3 UpdateSpring(int index)
    {
        //Calcula la longitud actual con la posición en el frame anterior
        float length = Vector3.Distance(PrevPos, Adj[index].PrevPos);
        //Normaliza el vector para dejar sólo la dirección
        Vector3 dir = Vector3.Normalize(PrevPos - Adj[index].PrevPos);
        // ReposePos[index] is the rest length for Adj[index]; both lists must be kept in the same
        // order.
        float restLength = ReposePos[index];
        //SpringForce = ( longitudInicial - longitudActual ) * direccion * constanteK
        return (restLength - length) * dir * K;
    }

    /// <summary>
    /// Explicit Euler step from the previous frame's state; CurrentForce is cleared afterwards so
    /// forces applied by ApplyForce last one step.
    /// </summary>
    public void UpdateSprings(float dt)
    {
        for (int i = 0; i < Adj.Count; i++)
        {
            CurrentForce += UpdateSpring(i);
        }
        // Damping proportional to velocity keeps the jelly from oscillating forever.
        CurrentForce -= C * PrevSpeed;
        Speed = PrevSpeed + CurrentForce * dt;
        CurrentPos = PrevPos + Speed * dt;
        CurrentForce = Vector3.zero;
    }

    /// <summary>
    /// Must run for every vertex only after all of them are updated, so neighbours read last
    /// frame's positions.
    /// </summary>
    public void UpdatePosVel()
    {
        PrevPos = CurrentPos;
        PrevSpeed = Speed;
    }

    public void ApplyForce(Vector3 force)
    {
        CurrentForce += force;
    }
}

/// <summary>
/// A rows by columns mass-spring grid rendered as a mesh; the first row is pinned.
/// </summary>
public class Jelly : MonoBehaviour
{
    private static Jelly instance = null;

    public int rows = 3;
    public int columns = 5;
    public float width = 5.0f;
    public float height = 3.0f;

    public float k = 10.0f;
    public float c = 1.0f;
    public float force = 200.0f;
    private Vector3 vForce;
    float margin = .5f;

    private Vector3[] vertices;
    private Vector2[] uvs;
    private int[] triangles;
    private Mesh mesh;


    List<VertexStruct> vertexStruct;

    public static Jelly Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if(instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        vForce = new Vector3(0, -force, 0);
        StartMesh();
    }

    /// <summary>
    /// Se puede llamar cuando al principio de cada partida
    /// </summary>
    public void StartMesh()
    {
        int nElem = rows * columns;
        vertices = new Vector3[nElem];
        uvs = new Vector2[nElem];
        // Each grid cell gives two triangles, six indices: 3x5 gives 2*4*6 = 48.
        triangles = new int[(rows - 1) * (columns - 1) * 6];

        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;

        vertexStruct = new List<VertexStruct>(nElem);

        float halfWidth = -width / 2.0f;
        float halfHeight = -height / 2.0f;

        // rows and columns must each be at least 2, or these steps divide by zero.
        float stepx = 1.0f * width / (columns - 1);
        float stepy = 1.0f * height / (rows - 1);

        int index = 0;
        //Creamos los vértices a mano
        for (int yy = 0; yy < rows; yy++)
            for (int xx = 0; xx < columns; xx++)
            {
                vertices[index].x = halfWidth + stepx * xx;
                vertices[index].y = halfHeight + stepy * yy;
                vertices[index].z = 0.0f;

                uvs[index].x = 1.0f * xx / (columns - 1);
                uvs[index].y = 1.0f * yy / (rows - 1);

                index++;
            }

        //Le pasamos los vértices y las uv al objeto mesh
        mesh.vertices = vertices;
        mesh.uv = uvs;

        index = 0;
        //Empezamos a crear los índices de los triángulos
        for (int yy = 0; yy < rows - 1; yy++)
            for (int xx = 0; xx < columns - 1; xx++)
            {
                triangles[index++] = (xx + yy * columns);
                triangles[index++] = (xx + (yy + 1) * columns);
                triangles[index++] = (xx + 1 + yy * columns);

                triangles[index++] = (xx + 1 + yy * columns);
                triangles[index++] = (xx + (yy + 1) * columns);
                triangles[index++] = (xx + 1 + (yy + 1) * columns);
            }

        //Le pasamos los indices al objeto mesh
        mesh.SetIndices(triangles, MeshTopology.Triangles, 0);

        //Vamos a crearnos los Vertex structure
        for (int ii = 0; ii < nElem; ii++)
        {
            VertexStruct vs = new VertexStruct();
            vs.CurrentPos = vertices[ii];
            vs.PrevPos = vertices[ii];
            vs.Adj = new List<VertexStruct>();
            vs.ReposePos = new List<float>();
            vs.Speed = Vector3.zero;
            vs.PrevSpeed = Vector3.zero;
            vs.K = this.k;
            vs.Grounded = false;
            vs.C = this.c;
            vertexStruct.Add(vs);
        }

        //Por último. Vamos a ver quien es adyacente a quien
        for (int ii = 0; ii < nElem; ii++)
        {
            //Lo primero vemos si es el vertex de arriba
            if (ii < columns) vertexStruct[ii].Grounded = true;

            //Nos metemos en la 2 fila de vertices de arriba para abajo
            if (ii >= columns)
            {
                vertexStruct[ii].Adj.Add(vertexStruct[ii - columns]);
                vertexStruct[ii].ReposePos.Add( Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii - columns].CurrentPos));
                //Si el vertice no es de la última fila tb añadimos las diagonales
                if (ii < (rows - 1) * columns)
                {
                    if (ii % columns != 0)
                    {
                        vertexStruct[ii].Adj.Add(vertexStruct[ii + columns - 1]);
                        vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii + columns - 1].CurrentPos));
                    }
                    if (ii % columns != columns - 1)
                    {
                        vertexStruct[ii].Adj.Add(vertexStruct[ii + columns + 1]);
                        vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii + columns + 1].CurrentPos));
                    }
                }
            }
            //Si no es de los ultimos vamos añadiendo hacia abajo
            if (ii < (rows - 1) * columns)
            {
                vertexStruct[ii].Adj.Add(vertexStruct[ii + columns]);
                vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii + columns].CurrentPos));
                //Si no es de los primeros también añadiremos sus diagonales de arriba
                if (ii >= columns)
                {
                    if (ii % columns != 0)
                    {
                        vertexStruct[ii].Adj.Add(vertexStruct[ii - columns - 1]);
                        vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii - columns - 1].CurrentPos));
                    }
                    if (ii % columns != columns - 1)
                    {
                        vertexStruct[ii].Adj.Add(vertexStruct[ii - columns + 1]);
                        vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii - columns + 1].CurrentPos));
                    }
                }
            }
            //Si no es de los primeros vamos añadiendo izq a der
            if (ii % columns != 0)
            {
                vertexStruct[ii].Adj.Add(vertexStruct[ii - 1]);
                vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii - 1].CurrentPos));
                //Si es una de las últimas añadiremos la diagonal de arriba
                if (ii >= (rows - 1) * columns)
                {
                    vertexStruct[ii].Adj.Add(vertexStruct[ii - columns - 1]);
                    vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii - columns - 1].CurrentPos));
                }
                //En cambio si somos de los primeros la de abajo
                if (ii < columns)
                {
                    vertexStruct[ii].Adj.Add(vertexStruct[ii + columns - 1]);
                    vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii + columns - 1].CurrentPos));
                }
            }
            //Si no es de los últimos vamos añadiendo de der a izq
            if (ii % columns != columns - 1)
            {
                vertexStruct[ii].Adj.Add(vertexStruct[ii + 1]);
                vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii + 1].CurrentPos));
                //Si es de los ultimos la de arriba
                if (ii >= (rows - 1) * columns)
                {
                    vertexStruct[ii].Adj.Add(vertexStruct[ii - columns + 1]);
                    vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii - columns + 1].CurrentPos));
                }
                //Si es de los primeros la de abajo
                if (ii < columns)
                {
                    vertexStruct[ii].Adj.Add(vertexStruct[ii + columns + 1]);
                    vertexStruct[ii].ReposePos.Add(Vector3.Distance(vertexStruct[ii].CurrentPos, vertexStruct[ii + columns + 1].CurrentPos));
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Writes positions back in place; UpdatePosVel runs only once every vertex is updated, so
        // neighbours are all read with last frame's PrevPos.
        vertices = mesh.vertices;
        for (int ii = 0; ii < vertices.Length; ii++)
        {
            if (!vertexStruct[ii].Grounded) vertexStruct[ii].UpdateSprings(Time.deltaTime);
            vertices[ii] = vertexStruct[ii].CurrentPos;
        }
        for (int ii = 0; ii < vertices.Length; ii++)
            vertexStruct[ii].UpdatePosVel();
        mesh.vertices = vertices;
    }

    /// <summary>
    /// Pushes down one of the three middle vertices of the last row depending on which side of the
    /// centre (±margin) the hit was.
    /// </summary>
    public void ApplyForce(Vector3 pos)
    {
        int middle = (rows - 1) * columns + columns / 2;
        if (pos.x < transform.position.x - margin)
            vertexStruct[middle - 1].ApplyForce(vForce);
        else if (pos.x > transform.position.x + margin)
            vertexStruct[middle + 1].ApplyForce(vForce);
        else
            vertexStruct[middle].ApplyForce(vForce);
    }
}
