/*
 * Builds a ring of prize cards around this object, spins it in a coroutine when the player taps,
 * and brings it to rest on a card that is swapped for the reward card. OnEnable creates the cards
 * and calls ChoosePriceCard. ChoosePriceCard spaces them evenly, fills them from the gene's
 * carousel data and keeps the first card that matches the static dogId as the prize. Pressed
 * drives a two-tap sequence: the first release arms and starts SpinWheel, and the second sets
 * stopCarousel and puts a prize copy at cloneIndex, which SpinWheel then eases to the front.
 * OnDisable destroys the cards and restores the fields so the next enable starts over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using data;
using DataEntities;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class CreateCarousel : MonoBehaviour
{
    /// <summary>
    /// geneId, dogId and rewardCount are static and must be set before the component is enabled,
    /// because ChoosePriceCard reads them to pick the data list and the prize card, and
    /// HideCarousel claims the reward with them.
    /// </summary>
    public static string geneId ;
    public static int dogId ;
    public static int rewardCount ;
    public List<GameObject> carouselObjects;

    public int ChosenObject;
    Transform theRayCaster;
    /// <summary>
    /// Angle is the spacing between neighbouring cards in degrees, 360 divided by the card count;
    /// with the 23 cards OnEnable adds to an empty list it is about 15.65.
    /// </summary>
    private float Angle;
    private float newAngle;
    public bool ResetCenterRotation = true;
    public GameObject carouselCamera;
    /// <summary>
    /// Radius of the ring: each card is placed this far in front of the center before being swung
    /// into place, and the picking raycasts are bounded by it.
    /// </summary>
    private float DistanceFromCenter = 3.19f;
    private CarouselCard priceCard;
    private bool AssumeObject = true;
    private Vector3 realPosition;
    public CurveEditor curveEditor;
    public float speedOfrotation = 0.1f;

    private bool firstTime = true;
    private bool firstupdate = true;

    private GameObject goldenFrame;
    
    private GameObject cardPrefab;
    private float rotSpeed = 75f;
    private static float diameter = 360;
    private bool wheelSpinig;
    
    /// <summary>
    /// cloneIndex is recalculated on every spinning frame in SpinWheel and names the slot that
    /// Pressed replaces with the prize copy on the stopping tap.
    /// </summary>
    private int cloneIndex;
    private bool startRotation;
    private bool developmentFlagRotating;
    private int devFlagIsPressedCount;
    private bool stopCarousel;
    
    private void OnEnable()
    {
        Debug.Log("CreateCarousel : OnEnable");
        cardPrefab  = Resources.Load("Prefabs/CarouselCard") as GameObject;
        realPosition = transform.position;
        
        // The position captured above is written back after 0.23 seconds, undoing any move made to
        // this transform in between.
        Invoke("SetOnRealPosition",0.23f);
        // Cards are appended, so the ring has 23 cards only if the list was empty; OnDisable
        // empties it, so each enable rebuilds a ring of 23.
        for (int i = 0; i < 23; i++)
        {
            carouselObjects.Add(Instantiate(cardPrefab));
        }
        ChoosePriceCard();
    }

    public void ChoosePriceCard()
    {
        theRayCaster = new GameObject("RaycastPicker").transform;
        theRayCaster.position = transform.position;
        if (ResetCenterRotation)
        {
            transform.rotation = Quaternion.identity;
        }
        transform.LookAt(carouselCamera.transform.position);
        Angle = diameter/ carouselObjects.Count;

        // The data list for geneId must hold at least one entry, since card i uses entry i modulo
        // its count; with 5 entries, card 7 gets entry 2.
        IList<CarouselCardData> cardDataList = DataManager.GetInstanse().userData.configData.carouselDataList[geneId];
        
        float offsetangle = 0f;
        
        for (int i = 0; i < carouselObjects.Count; i++)
        {
            carouselObjects[i].GetComponent<CarouselCard>().Init(cardDataList[i%cardDataList.Count] );
            carouselObjects[i].transform.parent = transform;
            carouselObjects[i].name = "card" + i;
            carouselObjects[i].transform.position = Vector3.zero;
            carouselObjects[i].transform.rotation = Quaternion.identity;
            carouselObjects[i].transform.localScale = Vector3.one * 0.003f;
            carouselObjects[i].transform.localPosition = Vector3.forward * DistanceFromCenter;
            // Each card starts straight ahead at the radius and is then swung about the center's
            // up axis by offsetangle, which drops by Angle per card, so card i ends at minus i
            // times Angle degrees.
            carouselObjects[i].transform.RotateAround(transform.position,Vector3.up,offsetangle);
            carouselObjects[i].GetComponent<CarouselCard>().SortCarouselCards();
            offsetangle -= Angle;
            
            // Only the first card whose data matches dogId becomes the prize, and the reward dog
            // and count are stored in preferences at that moment; if none matches, priceCard stays
            // null.
            if(priceCard == null && cardDataList[i%cardDataList.Count].dogId == dogId)
            {
                priceCard = carouselObjects[i].GetComponent<CarouselCard>();
                manager.PreferenceManager.getInstance().SetCarouselRewardDogID(dogId);
                manager.PreferenceManager.getInstance().SetCarouselRewardCount(rewardCount);
            }
        }
        // Finds the child named GoldenFrame and places it on a card with a small x offset;
        // SpinWheel moves this frame every frame, so it relies on it being found here.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "GoldenFrame")
            {
                goldenFrame = transform.GetChild(i).gameObject;
                goldenFrame.transform.position = new Vector3(carouselObjects[i].transform.position.x - 0.03f,
                    carouselObjects[i].transform.position.y, carouselObjects[i].transform.position.z);
                goldenFrame.transform.rotation = carouselObjects[i].transform.rotation;
            }
        }
        

      
   
        theRayCaster.position = transform.position;
        string targetObject = string.Empty;
        RaycastHit hitInfo;
        // Casts from the center against the camera's forward, up to one unit past the radius, to
        // hit the card facing the camera; IndexOf gives -1 if the collider is not itself a card
        // object, and ChosenObject keeps its old value if nothing is hit.
        if (Physics.Raycast(transform.position, -carouselCamera.transform.forward, out hitInfo, DistanceFromCenter + 1))
        {
            targetObject = hitInfo.collider.name;
            ChosenObject = (carouselObjects.IndexOf(hitInfo.collider.gameObject));
        }
    }

    public void OnDisable()
    {
        Debug.Log("OnDisable");
        int carouselObjectsCount = carouselObjects.Count;
        // Cards are destroyed from the end so RemoveAt never shifts an index still to be visited.
        for (int i = carouselObjectsCount-1; i >= 0 ; i--)
        {
            Destroy(carouselObjects[i]);
            carouselObjects.RemoveAt(i);

        }
        priceCard = null;
        DistanceFromCenter = 3.19f;
        AssumeObject = true;
        ChosenObject = 0;
        speedOfrotation = 0.1f;
        // diameter is static, so this reset is shared by every instance.
        diameter = 360;
        theRayCaster = null;
        Angle = 0;
        newAngle = 0;
        firstTime = true;
        firstupdate = true;
        startRotation = false;
        developmentFlagRotating = false;
        devFlagIsPressedCount = 0;
        rotSpeed = 75;
        stopCarousel = false;
    }

    private void SetOnRealPosition()
    {
        transform.position = realPosition;
    }
    
    /// <summary>
    /// Arms rotation and clears the running and stop flags so a following Pressed or StartSpin can
    /// begin a new spin; it also drops the prize card reference.
    /// </summary>
    public void ResetData()
    {
        startRotation = true;
        developmentFlagRotating = false;
        stopCarousel = false;
        priceCard = null;
    }


    private void Update()
    {
        if (!AssumeObject)
        {
            theRayCaster.position = transform.position;
            RaycastHit hitInfo;
            if (Physics.Raycast(transform.position, -theRayCaster.forward, out hitInfo, DistanceFromCenter ))
            {
                Debug.Log(hitInfo.collider.name);
            }
        }
    }

    /// <summary>
    /// Only a release (pressed false) advances the sequence: the first arms rotation, the second
    /// stops the wheel and swaps the card at cloneIndex for the prize copy, and later releases only
    /// raise the counter. StartSpin runs on every call but starts the coroutine only once.
    /// </summary>
    public void Pressed(bool pressed)
    {
        if (!pressed)
        {
            devFlagIsPressedCount++;
            if (!startRotation)
            {
                startRotation = true;
            }
            else if (!stopCarousel)
            {
                stopCarousel = true;
                CreatePriceCard(cloneIndex);
            }
        }
        StartSpin();
    }
    public void StartSpin()
    {
        // developmentFlagRotating keeps a second coroutine from starting while one runs; only
        // OnDisable and ResetData clear it.
        if (!startRotation || developmentFlagRotating) return;
        developmentFlagRotating = true;
        wheelSpinig = true;
        StartCoroutine(SpinWheel());
        GameScene.instance.carouselDialog.ShowTapToStop();
    }

    public void rotateTheCarouselLeft()
    {
        // On the first call only, newAngle is taken from the current yaw plus ten card spacings;
        // later calls change only ChosenObject.
        if (firstTime)
        {
            newAngle = transform.eulerAngles.y;
            newAngle += Angle * 10;
            firstTime = false;
        }

        // Steps the chosen index back ten cards with a single wrap: with 23 cards, 3 becomes -7
        // and then 16.
        ChosenObject -= 10;

        if (ChosenObject<0)
        {
            ChosenObject = carouselObjects.Count + ChosenObject;
        }
    }
    /// <summary>
    /// The copy is parented, positioned, rotated and scaled like the card in that slot and marked
    /// isTheOne; the old card is destroyed and replaced in the list, so later indexing reaches the
    /// copy.
    /// </summary>
    private void CreatePriceCard(int cloneIndex)
    {
        Debug.Log("CreateCarousel : CreatePriceCard()");
        GameObject t = Instantiate(priceCard.gameObject);
        t.GetComponent<CarouselCard>().Init(priceCard.carouselCardData);
        t.transform.parent = priceCard.gameObject.transform.parent;
        t.transform.position = carouselObjects[cloneIndex].transform.position;
        t.transform.rotation = carouselObjects[cloneIndex].transform.rotation;
        t.transform.localScale = carouselObjects[cloneIndex].transform.localScale;
        t.GetComponent<CarouselCard>().isTheOne = true;

        Destroy(carouselObjects[ cloneIndex]);
        carouselObjects[cloneIndex] = t;
    }

    public void rotateTheCarouselRight()
    {
        if (firstTime)
        {
            newAngle = transform.eulerAngles.y;
            newAngle -= Angle;
            firstTime = false;
        }
        else
        {
            newAngle -= Angle;
        }

        if (AssumeObject)
        {
            // Wraps to 0 after the last card.
            if (ChosenObject >= carouselObjects.Count - 1)
            {
                ChosenObject = 0;
            }
            else
            {
                ChosenObject++;
            }
            
            Debug.Log(carouselObjects[ChosenObject].name);
        }
           
    }

    public void HideCarousel()
    {
        Debug.Log("CreateCarousel : HideCarousel()");
        // Grants the reward through the nest using the static dogId and rewardCount, then shows
        // the scene controls again.
        manager.QuestsBreedManager.GetInstance().nest.ClaimNest(dogId, rewardCount);
        GameScene.instance.carouselDialog.Hide();
        GameScene.instance.cameraRotateButtonsContainer.SetActive(true);
        GameScene.instance.fullScreenBtn.gameObject.SetActive(true);
    }

    private void StopCarousel()
    {
        wheelSpinig = false;
        // In tutorial mode the carousel hides itself after one second; otherwise the dialog
        // switches to its stopped labels.
        if(manager.TutorialManager.instance != null && InputController.instance.isTutorialMode)
        {
            Invoke("HideCarousel", 1f);
        }
        else
        {
            GameScene.instance.carouselDialog.ShowStopedCarouselLabels();
        }
    }
    
    private IEnumerator SpinWheel()
    {
        Debug.Log("CreateCarousel : SpinWheel()");
        Quaternion rotationEnd = new Quaternion();
        Quaternion rotationStart = new Quaternion();
        int currentCard = 0;
        float slowDown = 0f;
        float angle = 0f;
        float linerAngle = 0f;
        float lerpStep = 0f;
        // speed is the full spin rate, 144 degrees per second; intrigueOffset is drawn once per
        // spin.
        float speed = 4 * 36;
        float intrigueOffset = GetIntrigue(); 
        float normalizeAngle = 0;
        bool goToPrize = false;
        while (wheelSpinig)
        {
            // Maps the current yaw to a card slot: shift by 180, add half a spacing so the slot
            // changes midway between cards, wrap into 0..360 and divide by Angle. With Angle 15.65
            // and yaw 200, (20 + 7.83 + 360) % 360 / 15.65 = 1.78, so card 1.
            currentCard = (int) (((transform.eulerAngles.y - 180) + (Angle / 2) + 360) % 360 / Angle);
            if(!stopCarousel)
            {
                // Acceleration: linerAngle rises by 5 per frame until it reaches 144, which takes
                // 29 frames, and the custom curve shapes the ramp; after that the rate holds at
                // 144 degrees per second.
                if (linerAngle < speed)
                {
                    linerAngle += 5;
                    normalizeAngle = (linerAngle / speed);
                    angle = curveEditor.customCurve.Evaluate(normalizeAngle) * speed ;
                }
                else
                {
                    angle = speed;
                }

                // Scaling by Time.deltaTime makes the rate per second rather than per frame; the
                // negative sign turns the ring in one fixed direction.
                transform.Rotate(Vector3.up, -angle  * Time.deltaTime ,Space.Self);

                // The prize slot is ten cards behind the current one, wrapped: with 23 cards and
                // currentCard 3 it is 16.
                cloneIndex = ((currentCard + carouselObjects.Count  - 10) % carouselObjects.Count );
                
              
       
                // Start and end are refreshed on every spinning frame, so when stopCarousel turns
                // true they hold the rotation at that moment and a target at the prize slot
                // shifted by intrigueOffset.
                rotationStart = transform.rotation;
                rotationEnd = Quaternion.Euler(new Vector3(0, cloneIndex * Angle + 180f + intrigueOffset , 0f));
              

            }
            else
            {
                if (!goToPrize)
                {
                    // The first stopping phase lasts 7 seconds: slowDown climbs by deltaTime/7, is
                    // eased by ExpOutEffect and drives the lerp toward the offset target, so the
                    // ring stops near the prize but not on it.
                    slowDown+=Time.deltaTime/7;
                    lerpStep = util.EaseEffects.ExpOutEffect(slowDown);
                    if (slowDown > 1)
                    {
                        slowDown = 1;
                    }
                    transform.rotation = Quaternion.Lerp(rotationStart, rotationEnd, lerpStep);
       
                    // When the first phase ends, a half-second lerp runs from the reached rotation
                    // to the exact prize angle, cloneIndex times Angle plus 180, and the loop
                    // breaks once it passes 1.
                    if (slowDown == 1)
                    {
                        slowDown = 0;
                        goToPrize = true;
                    
                        rotationStart =  transform.rotation;
                        rotationEnd = Quaternion.Euler(new Vector3(0, cloneIndex * Angle +  180, 0f));
                    }
                }
                else
                {
                    slowDown += Time.deltaTime / .5f;
                    transform.rotation = Quaternion.Lerp(rotationStart, rotationEnd, slowDown);
                    if (slowDown > 1) break;
                }
                
            }

            // Each frame every card is re-sorted and the golden frame follows the card at
            // currentCard.
            for (int i = 0; i < carouselObjects.Count; i++)
            {
                carouselObjects[i].GetComponent<CarouselCard>().SortCarouselCards();
            }

            var currentCardPosition = carouselObjects[currentCard].transform.position;
            goldenFrame.transform.position = new Vector3(currentCardPosition.x - 0.03f, currentCardPosition.y,  currentCardPosition.z);
            goldenFrame.transform.rotation = carouselObjects[currentCard].transform.rotation;
            yield return null;
        }

        // Reached only through the break in the settling phase, since wheelSpinig stays true while
        // the loop runs.
        StopCarousel();
        
    }

    void OnDrawGizmos()
    {
        // Draws a unit-length ray in the editor along the direction that ChoosePriceCard casts in.
        Gizmos.DrawRay(transform.position, -carouselCamera.transform.forward);
    }

    private float GetIntrigue()
    {
        // Integer Random.Range excludes its upper bound, so the sign is an even coin toss; the
        // size lies between a quarter and half a spacing, about 3.9 to 7.8 degrees with 23 cards.
        return Random.Range(0,2) == 1 ? -Random.Range(Angle/4, Angle/2) : Random.Range(Angle/4, Angle/2);
    }
}
