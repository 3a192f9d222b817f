/*
 * Walks the object forward along z at zSpeed until it reaches targetZ, then runs a repeating throw
 * cycle. Each cycle fires the Throw trigger, waits 0.75 s, launches the missile prefab from
 * spawnSource toward targetSource, waits 0.5 s more and drops the basket coconut so it can rise
 * back. Between throws the object slerps to the next yaw in rotationValue and throws again when it
 * gets there. After powerValue throws it turns back to yaw 0 and walks back to its starting z.
 * Update and the coroutine share state only through the boolean flags and rotationIndex.
 */
using UnityEngine;
using System.Collections;


public class MonkeyCoconutAnimation : MonoBehaviour {
    public float zSpeed;
    public float targetZ;
    private Vector3 defaultPosition;
    private bool isAnimationPlay;
    private Animator monkeyAnimator;
    private bool isRotating;
    public  float yRotationSpeed;
    private int rotationIndex;
    /// <summary>
    /// Target yaws in degrees, used in order and wrapped with the modulo, so the fifth rotation
    /// aims at 18 again.
    /// </summary>
    private int[] rotationValue = { 18, 0, 342, 360 };
    private bool rotateToDefault;
    private float velocityFactor;
    public bool isMoveForward = true;
    private bool isCoconutMoveUpfromBasket;

    public GameObject spawnSource;
    public GameObject targetSource;
    /// <summary>
    /// Static, so every instance shares the same reference lookup; Initialize refreshes it.
    /// </summary>
    static pInactiveReferences refs;
    public GameObject coconut;
    public GameObject coconutRef;
    public Vector3 coconutRefDefaultPos;
    public static int powerValue = 10;
    // Use this for initialization
    void Start () {

        Initialize();
	}
	
    private void Initialize()
    {
        refs = GameObject.Find("InactiveReferences").GetComponent<pInactiveReferences>();
        defaultPosition = gameObject.transform.position;
        coconutRefDefaultPos = coconutRef.transform.localPosition; 
        isAnimationPlay = false;
        isRotating = false;
        rotationIndex = 0;
        rotateToDefault = false;
        // Launch speed in units per second; the direction is normalized first, so the distance to
        // the target does not change it.
        velocityFactor = 25;
        monkeyAnimator = GetComponent<Animator>();
    }
	// Update is called once per frame
    void Update()
    {
        if (isMoveForward)
        {
            if (transform.position.z < targetZ)
            {
                transform.Translate(new Vector3(0, 0, zSpeed) * Time.deltaTime); 
            }
            else
            {
                // isAnimationPlay stays true afterwards, so reaching targetZ starts the throw
                // cycle only once.
                if (!isAnimationPlay)
                {
                    monkeyAnimator.SetTrigger("Throw");
                    isAnimationPlay = true;
                    StartCoroutine(waitBeforeThorwAndRotation());
                   
                }
            }

        }
        else
        {
            
            if (transform.position.z > defaultPosition.z)
            {
                transform.Translate(new Vector3(0, 0, -zSpeed) * Time.deltaTime);
            }                       
        }

        if (isRotating)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0, rotationValue[rotationIndex % rotationValue.Length], 0)), yRotationSpeed * Time.deltaTime);

            // Slerp with a fraction only approaches the target, so arrival is taken as the yaw
            // rounding to the whole target degree.
            if (Mathf.Round(transform.eulerAngles.y) == rotationValue[rotationIndex % rotationValue.Length])
            {
                monkeyAnimator.SetTrigger("Throw");   
                isRotating = false;
                rotationIndex++;
                StartCoroutine(waitBeforeThorwAndRotation());
            }
        }

        if (rotateToDefault)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, 0)), yRotationSpeed * Time.deltaTime);
            // The walk back starts only once the object faces yaw 0.
            if (Mathf.Round(transform.eulerAngles.y) == 0)
            {
                isMoveForward = false;
            }
        }


        if (isCoconutMoveUpfromBasket)
        {
            // ResetCoconut put it 7 units below its rest height; it climbs at 2 units per second
            // until it is back.
            if (coconutRef.transform.localPosition.y < coconutRefDefaultPos.y)
            { 
                coconutRef.transform.Translate(new Vector3(0, 2, 0)*Time.deltaTime);
            }
            else
            {   
                isCoconutMoveUpfromBasket = false;
            }
        }

    }
    void ThorwCoconut()
    {
        coconutRef.SetActive(false);
        Vector3 spawnPoint = spawnSource.transform.position;
        Vector3 targetPoint = targetSource.transform.position;

        GameObject missile = (GameObject)Instantiate(refs.cannonMissile, spawnPoint, Quaternion.Euler(0f, 0f, 0f));        
        Vector3 velocity = (targetPoint - spawnPoint).normalized * velocityFactor;
        missile.GetComponent<Rigidbody>().velocity = velocity;      
    }

    IEnumerator waitBeforeThorwAndRotation()
    {
        yield return new WaitForSeconds(0.75f);
        ThorwCoconut();
        yield return new WaitForSeconds(0.5f);
        ResetCoconut();
        // The first throw is at rotationIndex 0 and the index is only bumped on rotations, so
        // powerValue throws are done once it reaches powerValue - 1.
        if (powerValue != rotationIndex + 1)
        {
            isRotating = true;
        }
        else
        {
            rotateToDefault = true;
        }
           
    }

    void ResetCoconut()
    {
        isCoconutMoveUpfromBasket = true;
        coconutRef.SetActive(true);
        coconutRef.transform.localPosition = new Vector3(coconutRefDefaultPos.x, coconutRefDefaultPos.y - 7, coconutRefDefaultPos.z);
    }
}
