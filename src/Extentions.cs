/*
 * Extension helpers replace one coordinate of a Transform position, a local position or a
 * Rigidbody velocity and keep the other two. They are needed because these properties return
 * Vector3 copies whose fields cannot be assigned in place.
 */
using UnityEngine;

public static class Extentions {
	public static void SetX(this Transform transform, float x)
	{
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

    public static void SetY(this Transform transform, float y)
    {
        transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }

    public static void SetZ(this Transform transform, float z)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, z);
    }

    public static void SetXL(this Transform transform, float x)
    {
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// These Rigidbody overloads change velocity, not position: SetY(0) on a velocity of (3, -2, 0)
    /// gives (3, 0, 0).
    /// </summary>
    public static void SetX(this Rigidbody rigidbody, float x)
    {
        rigidbody.velocity = new Vector3(x, rigidbody.velocity.y, rigidbody.velocity.z);
    }

    public static void SetY(this Rigidbody rigidbody, float y)
    {
        rigidbody.velocity = new Vector3(rigidbody.velocity.x, y, rigidbody.velocity.z);
    }

    public static void SetZ(this Rigidbody rigidbody, float z)
    {
        rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y, z);
    }
}
