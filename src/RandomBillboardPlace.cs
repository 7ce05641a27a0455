/*
 * On start, turns on billBoardOne with about a 30% chance and otherwise billBoardTwo; it does
 * nothing if either billboard or building is unset.
 */
using System;
using UnityEngine;

public class RandomBillboardPlace : MonoBehaviour
{
    public GameObject billBoardOne;
    public GameObject billBoardTwo;

    public GameObject building;


    void Start () {
        if (billBoardOne == null || building == null || billBoardTwo == null)
        {
            return;
        }
	    Single roumdValue = UnityEngine.Random.value;
	    if (roumdValue <= 0.3)
	    {
		    billBoardOne.SetActive(true);
	    }
	    else
	    {
		    billBoardTwo.SetActive(true);
	    }

    }
}
