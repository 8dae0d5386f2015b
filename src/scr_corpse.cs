using UnityEngine;

public class scr_corpse : MonoBehaviour
{
    public int type;
    public bool terrain;
    // Start is called before the first frame update
    private Animator anim;
    void Start()
    {
        // Terrain corpses skip the animator, so their type stays as set in the inspector.
        if (!terrain)
        {
            anim = GetComponent<Animator>();
            type = anim.GetInteger("type");
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
