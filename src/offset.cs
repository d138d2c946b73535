using UnityEngine;

public class offset : MonoBehaviour
{

    public Renderer render;
    public float velocidade = 0.5f;
    // Use this for initialization
    void Start()
    {
        render = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Offset grows without limit; at 0.5 it reaches 1.0 after 2 seconds, one full texture
        // height.
        float offset = Time.time * velocidade;
        render.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }
}
