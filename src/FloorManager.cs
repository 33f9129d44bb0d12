/*
 * While TDManager's battleStart is 0, it looks up every object tagged Pet each frame and compares
 * each one's position with this floor's position. It hides the child Canvas while a pet stands on
 * the floor and shows it again once none does. petOnFloor tracks whether the floor is occupied
 * right now. petInFloor is set when a pet is found and is never cleared here.
 */
using UnityEngine;

public class FloorManager : MonoBehaviour
{
    GameObject[] Pets;
    public bool petOnFloor;
    public bool petInFloor;
    GameObject TDManager;
    // Start is called before the first frame update
    void Start()
    {
        // Update needs an object named TDManager with a TDManager component in the scene.
        TDManager = GameObject.Find("TDManager");
    }

    // Update is called once per frame
    void Update()
    {
        if (TDManager.GetComponent<TDManager>().battleStart == 0)
        {
            Pets = GameObject.FindGameObjectsWithTag("Pet");

            if (!petOnFloor)
            {
                for (int i = 0; i < Pets.Length; i++)
                {
                    // Unity's Vector3 equality allows only tiny differences, so a pet must be
                    // placed exactly on the floor's position.
                    if (Pets[i].transform.position == transform.position)
                    {
                        petOnFloor = true;
                        petInFloor = true;
                        transform.Find("Canvas").gameObject.SetActive(false);
                        break;
                    }
                    else
                    {
                        // Each non-matching pet before a match shows the canvas again; a later
                        // match still hides it and breaks out of the loop.
                        petOnFloor = false;
                        transform.Find("Canvas").gameObject.SetActive(true);
                    }

                    Debug.Log("Search Pet" + Pets[i].gameObject);
                }
            }

            if (petOnFloor)
            {
                int x = 0;
                for (int i = 0; i < Pets.Length; i++)
                {

                    if (Pets[i].transform.position != transform.position)
                    {
                        x += 1;
                    }

                    // x reaches Pets.Length only when no pet matches, so with three pets and none
                    // on the floor, x becomes 3 at the last pet and the floor frees up.
                    if (x == Pets.Length)
                    {
                        x = 0;
                        transform.Find("Canvas").gameObject.SetActive(true);
                        petOnFloor = false;
                    }

                }
            }

            // With no pets the loops above do nothing, so this clears a stale occupied flag.
            if (Pets.Length <= 0 && petOnFloor)
            {
                petOnFloor = false;
                transform.Find("Canvas").gameObject.SetActive(true);
            }
        }
    }
}
