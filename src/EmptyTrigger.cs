/*
 * Keeps the list of objects inside a trigger volume and reports empty or occupied changes to
 * target as a ChangeState message carrying the new IsEmpty value.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmptyTrigger : MonoBehaviour
{
	public GameObject target;
    public bool checkPlatform;
    public List<GameObject> objects = new List<GameObject>();

	public bool isEmpty = true;

	public bool IsEmpty {
		get {
			return isEmpty;
		}
		set {
			// The message is sent only on a real change, so the repeated assignments from Update
			// do not resend it.
			if (isEmpty != value)
            {
                isEmpty = value;

                if (target != null)
                {
                    target.SendMessage("ChangeState", isEmpty);
                }
            }
		}
	}

    void Update()
    {
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            // Destroyed objects compare equal to null; pruning them lets the volume become empty
            // when an occupant is destroyed inside it.
            if (objects[i] == null)
            {
                objects.RemoveAt(i);
            }
        }
        if (objects.Count == 0)
        {
            IsEmpty = true;
        }
    }

	void OnTriggerExit(Collider other)
	{
        if (objects.IndexOf(other.collider.gameObject) != -1)
        {
            objects.Remove(other.gameObject);
            if (objects.Count == 0)
            {
                IsEmpty = true;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (objects.IndexOf(other.collider.gameObject) == -1)
        {
            // Objects named Platform are ignored unless checkPlatform is set, and an object
            // already listed is not added twice.
            if (checkPlatform || other.collider.gameObject.name != "Platform")
            {
                objects.Add(other.gameObject);
                IsEmpty = false;
            }
        }
    }
}
