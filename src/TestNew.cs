/*
 * Each Greater press raises the boat's MoveBoat b_MaxSpeed by 5 and prints to the console; each
 * Less press lowers it by 5, with no bound either way.
 */
using UnityEngine;

[System.Serializable]
public class TestNew : MonoBehaviour {

public void Update ()
{

    if (Input.GetKeyDown(KeyCode.Greater) ){
	
        print("xxxxxx");
       Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed = Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed + 5;
    }

     else if (Input.GetKeyDown(KeyCode.Less) ){

      Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed =   Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed - 5;
    }
}
}
