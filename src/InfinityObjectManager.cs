/*
 * Builds an endless track of buildings laid out along curved arcs and scatters coins and pickups
 * over them. Awake caches prefab bounds and passability under "(Clone)" names, which must happen
 * before Start creates the first MAX_DISTANCE buildings. After that, each removeFromList call
 * appends one more building. addNextBuilding places each building end to end after lastObject and
 * reserves free lanes in its passability matrix for coin lines and pickups. positionOnEath maps a
 * z distance onto the arcs, and moving objects elsewhere call it every physics step; Update
 * advances the shared GameManager distance and score.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InfinityObjectManager : MonoBehaviour {

    public static InfinityObjectManager Instance;

    /// <summary>
    /// Extra z spacing inserted between one building's far edge and the next building's near edge.
    /// </summary>
    public float GAP = 0;
    /// <summary>
    /// Number of buildings created by createStartObjects.
    /// </summary>
    public int MAX_DISTANCE = 30;
    /// <summary>
    /// The radii feed the arc math in getCoordinate, getAngle and getHorizontalAngle; moneySpace is
    /// the z step between consecutive coins in a line.
    /// </summary>
    public float radiusVertical = 150,
					radiusHorizontal = 150,
					moneySpace = 1;

    /// <summary>
    /// Type-1 building pool; it also supplies the fixed start presets found by getGOByName.
    /// </summary>
    public GameObject[]
					presetsArray;
    /// <summary>
    /// Type-2 building pool; every entry needs an InfiniteObject component, because
    /// fillPassabilityMatrix reads it in Awake.
    /// </summary>
    public GameObject[]
					presetsArray2;



    public GameObject buildings;
    public GameObject planes;
    public GameObject goods;
    public GameObject cargoSpawner;
    public GameObject bgPlane;
    public GameObject coinPrefab;
    public GameObject keyPrefab;
    public GameObject magicBoxPrefab;
    public GameObject shieldPrefab;
    public GameObject nitroPrefab;
    public GameObject magnetPrefab;
    public GameObject dailyBonusPrefab;

    /// <summary>
    /// While true, removeFromList stops appending buildings; it is set on application quit and
    /// cleared on level load.
    /// </summary>
    public bool destroyState = false;

    /// <summary>
    /// Keys are prefab name plus "(Clone)", the name Unity gives instances, so lookups by a spawned
    /// building's name hit the cached prefab bounds.
    /// </summary>
    public Dictionary<String, Bounds> boundsList = new Dictionary<String, Bounds>();
    /// <summary>
    /// Keyed by instance name and filled as buildings spawn, so the first instance with a given
    /// name fixes the stored collider bounds.
    /// </summary>
    public Dictionary<String, Bounds> colliderBoundsList = new Dictionary<String, Bounds>();
    public Dictionary<String, PassabilityMatrix> passabilityMatrixList = new Dictionary<String, PassabilityMatrix>();
    /// <summary>
    /// The most recently spawned building; its far edge is where the next building starts.
    /// </summary>
    private GameObject lastObject;
    /// <summary>
    /// Distance at which each pickup last spawned; the negative starts let the first one appear
    /// early, e.g. a magic box needs distance above 3500 - 200 = 3300, and nitro above 650 - 150 =
    /// 500.
    /// </summary>
    private Single lastCosmicBox = -200f;
    private Single lastShield = -150f;
    private Single lastNitro = -150f;
    private Single lastMagnet = -200f;
    private Single lastDailyBonus = 0;
    private Single lastKey = 0;


    void Awake()
    {
        Instance = this;

        //фиксируем размер каждого элемента здания исходной максимальной сцены в соответствии с объектов для оптимизации
        fillBoundsDictionnary(presetsArray);
        fillBoundsDictionnary(presetsArray2);
        // Dictionary.Add throws on a duplicate key, so presetsArray2 names must be unique, unlike
        // fillBoundsDictionnary, which only logs duplicates.
        fillPassabilityMatrix(presetsArray2);

    }



    void Start () {
        createStartObjects();

    }

    void OnLevelWasLoaded()
    {
		this.destroyState = false;
    }


    void Update () {


	    if (GameManager.Instance.IsPlaying)
	    {
		    // With Speed 10 and a 0.02 s frame, distance grows by 0.2, and with a score
		    // coefficient of 2 the score grows by 0.4.
		    GameManager.Instance.distance += GameManager.Instance.Speed * Time.deltaTime;

		    var addedScore = GameManager.Instance.Speed*Time.deltaTime*GameManager.Instance.CurrentScoreCoefficient;
		    GameManager.Instance.currentFloatScore += addedScore;
		    StatisticsManager.Instance.includeAction( "collect_score", String.Empty, addedScore, false );
	    }
    }


	void OnApplicationQuit()
	{
		destroyState = true;
	}

    void OnDisable()
    {
		// Progress is saved whenever this component is disabled, including on scene unload.
		GameManager.Instance.save();     
    }




	


    private void fillBoundsDictionnary(GameObject[] items)
    {
        foreach(GameObject obj in items)
        {
            String objName = obj.name + "(Clone)";
            if(!boundsList.ContainsKey(objName))
            {
                // On a duplicate name the first prefab's bounds are kept and a warning is logged.
                boundsList.Add(obj.name + "(Clone)", GameObjectHelper.calculateBounds(obj.transform));
            }
            else
            {
                Debug.LogWarning("There are building with same name in bounds list " + obj.name);
            }

        } 
    }

    private void fillColliderBounds(GameObject item)
    {
        if(!colliderBoundsList.ContainsKey(item.name))
        {
            // Uses the world bounds of the BoxCollider found by GameObjectHelper; a building
            // without one gets no entry, which makes getCurrentBuildingBounds fall back to ShipZ.
            BoxCollider boxCollider = GameObjectHelper.findBoxCollider(item.transform);
            if(boxCollider != null)
            {
                Bounds bounds = boxCollider.bounds;
                colliderBoundsList.Add(item.name, bounds);
            }
        }

    }

    private void fillPassabilityMatrix(GameObject[] items)
    {
        foreach (GameObject item in items)
        {
            passabilityMatrixList.Add(item.name + "(Clone)", item.GetComponent<InfiniteObject>().passability);
        }

    }

	public Boolean Visible
	{
		// Write-only; each container that is unset is skipped, and for the background only its
		// MeshRenderer is toggled.
		set
		{
			if (buildings)
			{
				GameObjectHelper.recursiveVisible(buildings.transform, value);
			}

			if (goods)
			{
				GameObjectHelper.recursiveVisible(goods.transform, value);
			}

			if (planes)
			{
				GameObjectHelper.recursiveVisible(planes.transform, value);
			}

			if (cargoSpawner)
			{
				GameObjectHelper.recursiveVisible(cargoSpawner.transform, value);
			}


			if (bgPlane)
			{
				var render = bgPlane.GetComponent<MeshRenderer>();
				if (render)
				{
					render.enabled = value;
				}
			}

		}
	}

    public void skipOneBuilding()
    {
        // Moves every building and good back by the length returned for the building under the
        // ship, and CargoSpawner moves its cargo by the same amount so everything stays aligned.
        Single buildBounds = getCurrentBuildingBounds();
		Vector3 position;
        foreach (Transform building in buildings.transform)
        {
			position = building.position;
            position.z -= buildBounds;
			building.position = position;
			
        }
        foreach (Transform good in goods.transform)
        {
			position = good.position;
            position.z -= buildBounds;
			good.position = position;
        }


        CargoSpawner.Instance.moveAll(buildBounds);
    }

    //gets the current building where the plane is situated
    // this is for going over the building
    public Single getCurrentBuildingBounds()
    {
        Bounds modelBounds;
        // Returns the collider z length of the first building whose span (center ± half its bounds
        // length) contains ShipZ; e.g. a building centered at 10 with length 20 spans 0 to 20 and
        // matches a ship at 5. If no building matches, or the match has no collider entry, ShipZ
        // itself is returned.
        Single shipZ = TaxiController.Instance.ShipZ;
        foreach(Transform transform in buildings.transform)
        {
            if(!boundsList.TryGetValue(transform.name, out modelBounds))
            {
                modelBounds = GameObjectHelper.calculateBounds(transform.transform);
            }

            if((transform.position.z - modelBounds.size.z / 2 <= shipZ) && (transform.position.z + modelBounds.size.z / 2 >= shipZ))
            {
                Bounds colliderBoundsHolder;

                if(colliderBoundsList.TryGetValue(transform.name, out colliderBoundsHolder))
                {

                    return colliderBoundsHolder.size.z;
                } else
                {
                    return shipZ;
                }

            }

        }

        return shipZ;
    }

    private void createStartObjects()
    {
		// With no type-1 presets nothing is built at start.
		if (presetsArray.Length == 0)
		{
			return;
		}

        for(int i = 0; i < MAX_DISTANCE; i++)
        {
	        // The first three buildings are fixed presets looked up by name; if a name is not
	        // found, addNextBuilding logs an error and that slot is skipped.
	        if (i == 0)
	        {
		        addNextBuilding("preset2");
	        }

	        else if (i == 1)
	        {
		        addNextBuilding("preset10");
	        }
            else if (i == 2)
	        {
                 addNextBuilding("preset4");
	        }
            else
	        {
		        addNextBuilding();
	        }
        }
    }

    public void removeFromList()
    {
        //removing last building does not create new building
        if(destroyState)
        {
            return;
        }

        addNextBuilding();
    }

    public void removeGoodsByType(String typeId)
    {
        foreach(Transform me in goods.transform)
        {
            // Matches the child name exactly; Destroy is deferred to the end of the frame, so
            // destroying while iterating the children is allowed.
            if(me.name == typeId)
            {
                Destroy(me.gameObject);
            }
        }
    }

    private GameObject addNextBuilding(String buildingName = "")
    {
        Single lastPosition = 0;

        // Incremented on every call, including calls where no prefab is found.
        GameManager.Instance.totalBuildingsLeft += 1;

        Bounds modelBounds;

        // The next building's center is the last center plus half of each length plus GAP; e.g.
        // last at z 50 with length 20, GAP 0 and a new length 30 gives 50 + 10 + 15 = 75.
        if (lastObject)
        {
            lastPosition = lastObject.transform.position.z;
            if(!boundsList.TryGetValue(lastObject.name, out modelBounds))
            {
                modelBounds = GameObjectHelper.calculateBounds(lastObject.transform);
            }
            lastPosition += modelBounds.size.z / 2;
            lastPosition += GAP;
        }

        GameObject instantiateObject;

        if (buildingName == String.Empty)
        {
            instantiateObject = getNextBuildingGO();
        }
        else
        {
            instantiateObject = getGOByName(buildingName);
        }

        if (instantiateObject == null)
        {
            Debug.LogError("Error while getting next building, maybe there are no buildings in this building type");
            return null; 
        }

        // Spawned at the container's position, then moved onto the arc by positionOnEath.
        GameObject building = Instantiate(instantiateObject, buildings.transform.position, transform.rotation) as GameObject;
        fillColliderBounds(building);

        lastObject = building;

        if(!boundsList.TryGetValue(building.name, out modelBounds))
        {
            modelBounds = GameObjectHelper.calculateBounds(building.transform);
        }
        
        lastPosition += modelBounds.size.z / 2;

        // The prefab's own position serves as the shift, so its x and y offsets carry over to the
        // instance.
        positionOnEath(building, lastPosition, instantiateObject.transform.position);


        building.transform.parent = buildings.transform;

        //Создание колец на начальных зданиях и дальше
        //---------------------------------------------------------------
        if (GameManager.Instance.totalBuildingsLeft < 4)
        {
            return instantiateObject;
        }


        // Each coin line or pickup below reserves one lane with setTrue; when
        // getRandomFreePosition returns -1, the method returns at once and every later check is
        // skipped.
        InfiniteObject objects = building.GetComponent<InfiniteObject>();

        // lastObject is now the new building, so this reads the new building's length.
        if(!boundsList.TryGetValue(lastObject.name, out modelBounds))
        {
            modelBounds = GameObjectHelper.calculateBounds(lastObject.transform);
        }
        
        Single shotcut = 0;
        Single shotcutEnd;
        Boolean coinLineExists = false;
        // The first coin line has about a 30% chance and runs from a start fraction of 0–0.3 to an
        // end fraction of 0.7–1 of the building length; e.g. center 100, length 40, fractions 0.1
        // and 0.8 give z 84 to 112, which is 28 coins at moneySpace 1.
        if (UnityEngine.Random.value > 0.70f)
        {
            Int32 lastpos = objects.passability.getRandomFreePosition();
            if(lastpos == -1 )
            {
                return instantiateObject;
            }
            objects.passability.setTrue(lastpos);

            shotcut = UnityEngine.Random.Range(0, 0.3f);
            shotcutEnd = UnityEngine.Random.Range(0.70f, 1);

            Single lastz1 = lastPosition - modelBounds.size.z/2 + (modelBounds.size.z * shotcut) ;
            Single lastz2 = lastPosition - modelBounds.size.z/2 + (modelBounds.size.z * shotcutEnd) ;

            for (Single i = lastz1; i < lastz2; i += moneySpace)
            {
                GameObject inst = Instantiate(coinPrefab) as GameObject;
                CoinScript coin = inst.GetComponent<CoinScript>();
                coin.line = lastpos;
                // The prefab's shift and the reserved lane together give the coin's lateral
                // offset, which is stored back on the coin.
                Vector3 shift = RailsManager.Instance.getCoinsPosition(coin.shift, lastpos);
                coin.shift = shift;
                positionOnEath(inst, i, shift, false);
                inst.transform.SetParent(goods.transform);
            }
            coinLineExists = true;
        }



        // Extra lines only appear when the first exists (about 40% and 30% chances); each uses its
        // own lane and shares the first line's start fraction but draws a new end fraction.
        if (coinLineExists && UnityEngine.Random.value > 0.60f)
        {

            Int32 lastpos = objects.passability.getRandomFreePosition();
            if(lastpos == -1 )
            {
                return instantiateObject;
            }

            objects.passability.setTrue(lastpos);
            shotcutEnd = UnityEngine.Random.Range(0.70f, 1);

            Single lastz1 = lastPosition - modelBounds.size.z/2 + (modelBounds.size.z * shotcut);
            Single lastz2 = lastPosition - modelBounds.size.z/2 + (modelBounds.size.z * shotcutEnd);

            for (Single i = lastz1; i < lastz2; i += moneySpace)
            {
                GameObject inst = Instantiate(coinPrefab) as GameObject;
                CoinScript coin = inst.GetComponent<CoinScript>();
                coin.line = lastpos;
                Vector3 shift = RailsManager.Instance.getCoinsPosition(coin.shift, lastpos);
                coin.shift = shift;
                positionOnEath(inst, i, shift, false);
                inst.transform.SetParent(goods.transform);

            }
        }


        if (coinLineExists && UnityEngine.Random.value > 0.70f)
        {

            Int32 lastpos = objects.passability.getRandomFreePosition();
            if(lastpos == -1 )
            {
                return instantiateObject;
            }

            objects.passability.setTrue(lastpos);
            shotcutEnd = UnityEngine.Random.Range(0.70f, 1);

            Single lastz1 = lastPosition - modelBounds.size.z/2 + (modelBounds.size.z * shotcut);
            Single lastz2 = lastPosition - modelBounds.size.z/2 + (modelBounds.size.z * shotcutEnd);

            for (Single i = lastz1; i < lastz2; i += moneySpace)
            {
                GameObject inst = Instantiate(coinPrefab) as GameObject;
                CoinScript coin = inst.GetComponent<CoinScript>();
                coin.line = lastpos;
                Vector3 shift = RailsManager.Instance.getCoinsPosition(coin.shift, lastpos);
                coin.shift = shift;
                positionOnEath(inst, i, shift, false);
                inst.transform.SetParent(goods.transform);

            }
        }

	    // Keys appear with about an 8% chance, only while TaxiController reports IsIBurning, and
	    // at least 30 distance units after the previous key.
	    if (UnityEngine.Random.value > 0.92f && TaxiController.Instance.IsIBurning && GameManager.Instance.distance - lastKey > 30)
	    {
		    Int32 lastpos = objects.passability.getRandomFreePosition();
		    if(lastpos == -1 )
		    {
			    return instantiateObject;
		    }


			objects.passability.setTrue(lastpos);

			GameObject inst = Instantiate(keyPrefab) as GameObject;
		    KeyScript containters = inst.GetComponent<KeyScript>();

			Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, lastpos);
			containters.shift = shift;
			// Pickups sit one unit before the new building's center.
			positionOnEath(inst, lastPosition - 1, shift, false);
			inst.transform.SetParent(goods.transform);

			lastKey = GameManager.Instance.distance;

	    }

		// Nitro: about a 6% chance, at least 650 units since the last nitro, and only when
		// nitroCurrentTime is zero.
		if (UnityEngine.Random.value > 0.94f && GameManager.Instance.distance - lastNitro > 650 && GameManager.Instance.nitroCurrentTime == 0 )
		{
			Int32 lastpos = objects.passability.getRandomFreePosition();
			if(lastpos == -1 )
			{
				return instantiateObject;
			}

			objects.passability.setTrue(lastpos);

			GameObject inst = Instantiate(nitroPrefab) as GameObject;
			NitroObject containters = inst.GetComponent<NitroObject>();

			Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, lastpos);
			containters.shift = shift;
			positionOnEath(inst, lastPosition - 1, shift, false);
			inst.transform.SetParent(goods.transform);

			lastNitro = GameManager.Instance.distance;
		}
		// Shield: about a 6% chance with at least 650 units since the last shield.
		if (UnityEngine.Random.value > 0.94f && GameManager.Instance.distance - lastShield > 650 )
		{
			Int32 lastpos = objects.passability.getRandomFreePosition();
			if(lastpos == -1 )
			{
				return instantiateObject;
			}

			objects.passability.setTrue(lastpos);

			GameObject inst = Instantiate(shieldPrefab) as GameObject;
			ShieldObject containters = inst.GetComponent<ShieldObject>();

			Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, lastpos);
			containters.shift = shift;
			positionOnEath(inst, lastPosition - 1, shift, false);
			inst.transform.SetParent(goods.transform);

			lastShield = GameManager.Instance.distance;
		}
		// Magnet: about a 3% chance with at least 700 units since the last magnet.
		if (UnityEngine.Random.value > 0.97f && GameManager.Instance.distance - lastMagnet > 700)
		{
			Int32 lastpos = objects.passability.getRandomFreePosition();
			if (lastpos == -1)
			{
				return instantiateObject;
			}

			objects.passability.setTrue(lastpos);

			GameObject inst = Instantiate(magnetPrefab) as GameObject;
			MagnetObject containters = inst.GetComponent<MagnetObject>();

			Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, lastpos);
			containters.shift = shift;
			positionOnEath(inst, lastPosition - 1, shift, false);
			inst.transform.SetParent(goods.transform);

			lastMagnet = GameManager.Instance.distance;
		}
		// Daily bonus: about a 3% chance, at least 1200 units since the last one, and only when
		// GameManager enables it.
		if (UnityEngine.Random.value > 0.97f && GameManager.Instance.distance - lastDailyBonus > 1200 && GameManager.Instance.DailyBonusEnabled())
		{
			Int32 lastpos = objects.passability.getRandomFreePosition();
			if (lastpos == -1)
			{
				return instantiateObject;
			}

			objects.passability.setTrue(lastpos);

			GameObject inst = Instantiate(dailyBonusPrefab) as GameObject;
			DailyObject containters = inst.GetComponent<DailyObject>();

			Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, lastpos);
			containters.shift = shift;
			positionOnEath(inst, lastPosition - 1, shift, false);
			inst.transform.SetParent(goods.transform);

			lastDailyBonus = GameManager.Instance.distance;
		}


	    // Magic box: about a 2.5% chance with at least 3500 units since the last box.
	    if (UnityEngine.Random.value > 0.975f && GameManager.Instance.distance - lastCosmicBox > 3500 )
	    {
			Int32 lastpos = objects.passability.getRandomFreePosition();
			if(lastpos == -1 )
			{
				return instantiateObject;
			}

			objects.passability.setTrue(lastpos);

			GameObject inst = Instantiate(magicBoxPrefab) as GameObject;
			MagicBoxObject containters = inst.GetComponent<MagicBoxObject>();

			Vector3 shift = RailsManager.Instance.getCoinsPosition(Vector3.zero, lastpos);
			containters.shift = shift;
			positionOnEath(inst, lastPosition - 1, shift, false);
			inst.transform.SetParent(goods.transform);

			lastCosmicBox = GameManager.Instance.distance;
	    }
		
			
		
        return instantiateObject;
    }

    private GameObject getNextBuildingGO()
    {
        Int32 buildType;
        // && binds tighter than ||, so tutorialState alone forces type 1; otherwise a type-2
        // building is never followed by another type 2.
        if(lastObject != null && lastObject.GetComponent<InfiniteObject>().buildType == 2 || GameManager.Instance.tutorialState)
        {
            buildType = 1;
        }
        else if (UnityEngine.Random.value < 0.82f)
        {
            buildType = 1;
        }
        else
        {
            buildType = 2;
        }

        return getGOByType(buildType);
    }

    private GameObject getGOByType(Int32 buildType)
    {
        GameObject resultBuilding;
        Int32 count;

        if (buildType == 1)
        {
            // The integer Random.Range excludes its upper bound, so every index of the array can
            // be picked.
            count = UnityEngine.Random.Range(0, presetsArray.Length);
            resultBuilding = presetsArray[count];
        }
        else
        {
            count = UnityEngine.Random.Range(0, presetsArray2.Length);
            resultBuilding = presetsArray2[count];
        }

        return resultBuilding;
    }

    private GameObject getGOByName(String goName)
    {
        // presetsArray is searched before presetsArray2; the first name match wins, and null means
        // no match.
        foreach (GameObject pr in presetsArray)
        {
            if (pr.name == goName)
            {
                return pr;
            }
        }
        foreach (GameObject pr in presetsArray2)
        {
            if (pr.name == goName)
            {
                return pr;
            }
        }
        return null;
    }

    public void positionOnEath(GameObject instantiateObject, Single zPosition, Vector3 shiftVector, Boolean rotate = true)
    {
        instantiateObject.transform.position = getCoordinate(zPosition, shiftVector);
        // Callers that pass false, such as coin and pickup placement, keep the object's existing
        // rotation.
        if (rotate)
        {
            Single xAngle = getAngle(zPosition, instantiateObject.transform.eulerAngles.x);
            Single yAngle = getHorizontalAngle(zPosition, instantiateObject.transform.eulerAngles.y);
            instantiateObject.transform.rotation = UnityEngine.Quaternion.Euler(xAngle, yAngle, 0f);
        }
    }

    private Vector3 getCoordinate(Single zPosition, Vector3 shiftVector)
    {
        // Each axis drops by sqrt(R² - z²) - R, which is zero at z 0 and grows more negative with
        // distance; e.g. R 150 and z 90 give 120 - 150 = -30. z must stay within ±R, since beyond
        // that Mathf.Sqrt returns NaN.
        Single resultVertical = Mathf.Sqrt((radiusVertical * radiusVertical) - (zPosition * zPosition));
        Single resultHorizontal = Mathf.Sqrt((radiusHorizontal * radiusHorizontal) - (zPosition * zPosition));

        resultVertical -= radiusVertical;
        resultHorizontal -= radiusHorizontal;

        shiftVector.y += resultVertical;
        shiftVector.z = zPosition;
        shiftVector.x += resultHorizontal;

        return shiftVector;
    }


    private Single getAngle(Single zPosition, Single oldValue)
    {
        // The pitch in degrees is 90 - acos(z/R); e.g. z 75 and R 150 give 90 - 60 = 30, and z 0
        // gives 0.
        Single radAngle = Mathf.Acos(zPosition / radiusVertical);
        Single angle = radAngle * 180 / Mathf.PI;

        angle = 90 - angle;

        return angle;

    }

    private Single getHorizontalAngle(Single zPosition, Single oldValue)
    {
        // The yaw follows the horizontal arc as the pitch follows the vertical one, with the sign
        // flipped.
        Single radAngle = Mathf.Acos(zPosition / radiusHorizontal);
        Single angle = radAngle * 180 / Mathf.PI;
        angle = 90 - angle;
        // With z 75 and R 150 this gives -30 degrees.
        angle *= (-1);

        return angle;

    }

    public void removeNearestBillboards(GameObject cargo)
    {

        foreach (Transform building in buildings.transform)
        {
            // Affects buildings whose center lies strictly between 6 units behind and 15 units
            // ahead of the cargo's z.
            if (building.position.z < cargo.transform.position.z + 15 && building.position.z > cargo.transform.position.z - 6)
            {
                InfiniteObject infiniteObject = building.GetComponent<InfiniteObject>();
                infiniteObject.removeBillBoards();
            }
        }

    }


}
