/*
 * Base class for grid objects. It fills in width and height from the BoxCollider when they are
 * left negative, and probes directly above or below with three parallel rays to find a touching
 * object.
 */
using UnityEngine;

public class GameActor : MonoBehaviour {
    public float width = -1;
    public float height = -1;
    public bool isExplosobility = false;

    public enum Directions {NONE, UP, DOWN, LEFT, RIGHT};

    protected GameObject GetObject(Directions dir)
    {
        RaycastHit hit;
        if (dir == Directions.DOWN)
        {

            // Rays start at the center and at 45% of the width to each side, and reach 55% of the
            // height, so with height 1 they extend 0.05 past the edge. The first hit is returned,
            // checking center, then left, then right.
            if (Physics.Raycast(transform.position, Vector3.down, out hit, height * 0.55f))
            {
                return hit.collider.gameObject;
            }

            if (Physics.Raycast(transform.position + Vector3.left * width * 0.45f, Vector3.down, out hit, height * 0.55f))
            {
                return hit.collider.gameObject;
            }

            if (Physics.Raycast(transform.position + Vector3.right * width * 0.45f, Vector3.down, out hit, height * 0.55f))
            {
                return hit.collider.gameObject;
            }
        }

        if (dir == Directions.UP)
        {
            if (Physics.Raycast(transform.position, Vector3.up, out hit, height * 0.55f))
            {
                return hit.collider.gameObject;
            }

            if (Physics.Raycast(transform.position + Vector3.left * width * 0.45f, Vector3.up, out hit, height * 0.55f))
            {
                return hit.collider.gameObject;
            }

            if (Physics.Raycast(transform.position + Vector3.right * width * 0.45f, Vector3.up, out hit, height * 0.55f))
            {
                return hit.collider.gameObject;
            }
        }

        // LEFT, RIGHT and NONE are not probed and return null.
        return null;
    }

    /// <summary>
    /// A negative size means unset. The collider must be a BoxCollider for the cast, and its size
    /// is scaled by the world scale.
    /// </summary>
    protected void Start()
    {
        if (width < 0 || height < 0)
        {
            BoxCollider col = (BoxCollider)gameObject.GetComponent<Collider>();
            width = col.size.x * transform.lossyScale.x;
            height = col.size.y * transform.lossyScale.y;
        }
    }
}
