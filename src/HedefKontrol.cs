/*
 * Handles a drop-off point. While the player stays in its trigger, a visible countdown runs down,
 * and leaving resets it to 3 seconds. When it reaches zero, the parent QuestManager's GoreviBitir
 * is called, the trigger collider and the first two children are removed, and the passenger taken
 * from the Durak stop is placed at the car door. Update then turns the passenger toward Ev and
 * walks it forward until it is within 1 unit, then hides it. SiradakiGorev is called only once,
 * guarded by the Birkez flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class HedefKontrol : MonoBehaviour
{
    public GameObject GeriSayim;
    public Text GeriSayimTimerText;
    public float GeriSayimİnt;
    private bool Icınde;
    public GameObject Yolcu;
    public GameObject Ev;
    public GameObject Kapı;
    private Vector3 direction;
    public float Speed;
    private bool YolcuHedefe;
    public bool Birkez;

    void Start()
    {
        Birkez = false;
        Yolcu = GameObject.Find("Durak").GetComponent<YolcuAlmaIndırme>().YolcuGonder();
        Kapı = GameObject.Find("ArabaKapısı");
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GeriSayim.SetActive(true);
            Icınde = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Icınde = false;
            // Leaving the zone restarts the full 3-second wait, so the player must stay inside
            // without a break.
            GeriSayimİnt = 3;
            GeriSayim.SetActive(false);
        }
    }

    void Update()
    {
        if (Icınde)
        {
            // The door is looked up again while it is missing, because YolcuIndır moves the
            // passenger to its position.
            if (Kapı == null)
            {
                Kapı = GameObject.Find("ArabaKapısı");
            }

            // The label floors the remaining time, so 2.4 shows "2". The drop-off fires on the
            // frame the time reaches 0 or below.
            GeriSayimTimerText.text = Mathf.Floor(GeriSayimİnt).ToString();
            GeriSayimİnt -= Time.deltaTime;
            if (GeriSayimİnt <= 0)
            {
                transform.GetComponentInParent<QuestManager>().GoreviBitir();
                // Removing the collider stops further trigger calls, so this drop-off cannot start
                // again.
                Destroy(gameObject.GetComponent<Collider>());
                Yolcu.SetActive(true);
                Yolcu.GetComponent<Animator>().SetBool("Walk", true);
                GeriSayim.SetActive(false);
                YolcuHedefe = true;
                YolcuIndır();
                Icınde = false;
            }
        }

        if (YolcuHedefe)
        {

            direction = Yolcu.transform.position - Ev.transform.position;
            Yolcu.transform.LookAt(Ev.transform.position);

            // Birkez makes sure the next task is requested only once, although this block runs
            // every frame while the passenger walks.
            if (!Birkez)
            {
                transform.GetComponentInParent<QuestManager>().SiradakiGorev();
                Birkez = true;
            }


            // After LookAt, Translate on local z moves the passenger straight toward Ev at Speed
            // units per second. Within 1 unit it stops and is hidden.
            if (direction.magnitude > 1f)
            {
                Yolcu.transform.Translate(0, 0, Speed * Time.deltaTime);
            }
            else
            {
                YolcuHedefe = false;
                Yolcu.SetActive(false);
            }
        }
    }

    void YolcuIndır()
    {
        Debug.Log("TestTest");
        Destroy(transform.GetChild(1).gameObject);
        Destroy(transform.GetChild(0).gameObject);
        Yolcu.transform.position = Kapı.transform.position;
        Yolcu.SetActive(true);
        GeriSayim.SetActive(false);
    }
}
