/*
 * Leapfrogs a road block forward. Two seconds after the Player enters its trigger, it moves the
 * block to its own z minus 4176, counts the move in cntTrack, and raises carscript's speed by 6
 * while it is below the maximum.
 */
using UnityEngine;

public class roadgenerator : MonoBehaviour
{
    float Addroad;
    public int cntTrack;

    void OnTriggerEnter(Collider collision)
    {
        string collObjTag = collision.gameObject.tag;
        switch (collObjTag)
        {
            case "Player":
                Invoke("SwitchRoadBlocks", 2f);
                break;
        }
    }

    void SwitchRoadBlocks()
    {
        // For example, a block at z -1000 gets Addroad 5176 and moves to z -5176.
        Addroad = 4176f + gameObject.transform.position.z * (-1f);
        transform.position = new Vector3(0, 0, -Addroad);
        cntTrack = cntTrack + 1;
        if (carscript.carInitialSpeed < carscript.carMaxSpeed)
        {
            carscript.carInitialSpeed += 6f;
        }
    }
}
