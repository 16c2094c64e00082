/*
 * Moves the object at speed units per second along one axis named by MoveDirection, such as "X" or
 * "-z", in upper or lower case. Translate works in local space by default, and any other string
 * leaves the object where it is.
 */
using UnityEngine;

public class obstaclesMove : MonoBehaviour
{
    public float speed;
    public string MoveDirection;
    private float translation;
    private Transform trObject;



    // Use this for initialization
    void Start()
    {
        trObject = transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the distance per second the same at any frame rate; for
        // example, speed 10 at 60 fps moves about 0.167 units per frame.
        translation = Time.deltaTime * speed;

        if (MoveDirection == "X" || MoveDirection == "x")
        {
            trObject.Translate(translation, 0, 0);
        }
        else if (MoveDirection == "Y" || MoveDirection == "y")
        {
            trObject.Translate(0, translation, 0);
        }
        else if (MoveDirection == "Z" || MoveDirection == "z")
        {
            trObject.Translate(0, 0, translation);
        }
        else if (MoveDirection == "-X" || MoveDirection == "-x")
        {
            trObject.Translate(-translation, 0, 0);
        }
        else if (MoveDirection == "-Y" || MoveDirection == "-y")
        {
            trObject.Translate(0, -translation, 0);
        }
        else if (MoveDirection == "-Z" || MoveDirection == "-z")
        {
            trObject.Translate(0, 0, -translation);
        }
    }
}
