/*
 * Saves the game manager's lives and total money to a binary file and loads them back.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class PersistenceManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void save()
	{
		BinaryFormatter bf = new BinaryFormatter();
		
		FileStream file = File.Create(Application.persistentDataPath + "spacesheep.dat");

		GameData data = new GameData();

		data.lives = GameManager.Instance.Lives;
		data.money = GameManager.Instance.TotalMoney;

		bf.Serialize(file, data);
		file.Close();
	}

	/// <summary>
	/// `File.Open` throws if the save file does not exist yet, so this should follow a `save`.
	/// </summary>
	public void load()
	{
		BinaryFormatter bf = new BinaryFormatter();
		
		FileStream file = File.Open(Application.persistentDataPath + "spacesheep.dat", FileMode.Open);
		
		GameData data = (GameData)bf.Deserialize(file);
		file.Close();
		
		GameManager.Instance.Lives = data.lives;
		GameManager.Instance.TotalMoney = data.money;
	}
}
