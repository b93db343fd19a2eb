/*
 * Holds run state that the scene scripts share through one lazily created static instance: the lap
 * count, the game state (0 waiting, 1 running, 2 over) and related fields.
 */
using System.Linq.Expressions;
using UnityEngine;


public class Communicator
{
    public static Communicator instance;
	public int Highscore;
	public int gameState;

	public int laps;
	public bool isHit;



    private Communicator()
    {

    }

    public static Communicator GetInstance()
    {
        if (instance == null)
        {
            instance = new Communicator();
            Debug.Log("Creating New Instance");
            instance.LoadDataFromFile();
        }
        return instance;
    }

    public void DestroyInstance()
    {
        // Clearing the instance makes the next GetInstance start again from zeroed fields.
        instance = null;

    }

    public void SaveDataToObject()
    {

    }

    public void SaveDataToFile()
    {

    }

    public void LoadDataFromFile()
    {

    }
}
