/*
 * A crate that explodes when sent SetState(true), for example by a laser or a neighbouring
 * dynamite. It kills the player in range, chain-detonates other dynamite, destroys actors flagged
 * isExplosobility, and then destroys itself.
 */
using UnityEngine;

public class Dynomite : Box
{
    public GameObject bang;
    public float radius = 1.4f;

    public void SetState(bool state)
    {
        if (state)
        {
            // Overlaps within radius units are gathered before anything is spawned or destroyed.
            // SetState(false) does nothing.
            Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);

            GameObject explosion = (GameObject)Instantiate(bang);
            explosion.transform.position = transform.position;
            explosion.transform.SetZ(-2);

            foreach (Collider col in hitColliders)
            {
                if (col.gameObject.tag == "Player")
                {
                    Player.Instance.Die();
                } 
                else if (col.gameObject.tag == "Dynomite" && col.gameObject != gameObject)
                {
                    // Untagging first means the neighbour's own sweep no longer sees this crate as
                    // dynamite, so the chain does not send SetState back into it.
                    gameObject.tag = "Untagged";
                    col.gameObject.SendMessage("SetState", true);
                }
                else
                {
                    GameActor actor = col.gameObject.GetComponent<GameActor>();
                    if (actor != null && actor.isExplosobility == true)
                    {
                        Destroy(col.gameObject);
                    }
                }
                                
            }

            Destroy(gameObject);
        }
    }


    
}
