/*
 * Spawns a random orc prefab at a random point as a child of this object and reschedules itself
 * with Invoke, shortening the interval as spawns add up. GetOrcTarget returns a random target
 * point.
 */
using UnityEngine;

public class OrcGenerator : MonoBehaviour {

    private static OrcGenerator Instance;//Single Instance Of The Class
    public static OrcGenerator instance
    {
        get
        {
            return Instance;
        }
    }
    public GameObject[] orcsPoll;
    public Transform[] genetationPoint;
    public float regenerationTime;
    public GameObject orcParentObj;
    public GameObject[] orcTargetPoints;
    public int counter, breakPoint,generateLimit;


    void Awake()
    {
        Instance = this; //Creating Reference Of This Class...

    }
	// Use this for initialization
	void Start () {
        counter = 0;
        breakPoint = 10;
        orcParentObj = this.gameObject;
		if(LevelManager.levelnum > 5)
		{
			generateLimit =	 40;
		}
        GenerateOrc();
    }
	
	public void GenerateOrc()
    {
        // With a limit of 40, a spawn still happens at 40 children, so up to 41 exist. Over the
        // limit, only the reschedule runs.
        if (this.transform.childCount <= generateLimit)
        {
            counter++;

            Instantiate(orcsPoll[Random.Range(0, orcsPoll.Length)], genetationPoint[Random.Range(0, genetationPoint.Length)].transform.position, Quaternion.identity, orcParentObj.transform);
            regenerationTime = Mathf.Clamp(regenerationTime, 2, 6);
            // An interval of 6 drops to 3.5 at the 10th spawn and breakPoint becomes 20. At 20 the
            // interval is under 5, so breakPoint stays and no further drop follows.
            if (counter == breakPoint && regenerationTime >= 5f)
            {
                regenerationTime = regenerationTime - 2.5f;
                breakPoint = breakPoint + 10;
            }
        }
        Invoke("GenerateOrc", regenerationTime); //repeat it again
    }
    public GameObject GetOrcTarget()
    {
        return orcTargetPoints[(Random.Range(0, orcTargetPoints.Length))];
    }
    // Update is called once per frame
    void Update () {
	
	}



}
