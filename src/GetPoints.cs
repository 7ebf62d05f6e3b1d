/*
 * Scores what the object this sits on hits or passes through, and shows a short effect at each
 * spot. Collisions with "football" or "bottle" objects and triggers tagged "point" add to score,
 * pick a random index i and show particles[x] above the hit. Other trigger tags swap the touched
 * object for a prefab from itemprops and show itemparticles[i]. Each hit starts off(), which hides
 * the effects one second later. Update also finds an object tagged "destroy" each frame and
 * schedules its removal.
 */
using UnityEngine;
using System.Collections;

public class GetPoints : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several GetPoints exist it refers to the last one to wake.
    /// </summary>
    public static GetPoints instance;
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Running total: 10 per football hit, 20 per bottle hit or "point" trigger; nothing in this
    /// class lowers or resets it.
    /// </summary>
    public int score;

    /// <summary>
    /// foot is shown on football hits and tri on bottle and "point" hits; off() hides both.
    /// </summary>
    public GameObject foot, tri;
    /// <summary>
    /// Template for "point" pickups; its position is moved onto each pickup before Instantiate, so
    /// every copy spawns where the pickup was.
    /// </summary>
    public Transform prefab;

    /// <summary>
    /// Only slot x is ever shown or hidden.
    /// </summary>
    public GameObject[] particles;
    /// <summary>
    /// Item tags map to fixed slots 0 to 13, so the array needs at least 14 entries.
    /// </summary>
    public GameObject[] itemprops;
    /// <summary>
    /// Indexed by i, which Random.Range(0, 5) sets to 0 to 4, so at least five entries are needed.
    /// </summary>
    public GameObject[] itemparticles;

    /// <summary>
    /// Last random pick; item triggers use it without drawing again, so they show the slot the most
    /// recent scoring hit chose, or slot 0 before any.
    /// </summary>
    [HideInInspector]
    public int i = 0;
    [HideInInspector]
    public int temp = 0;

    /// <summary>
    /// Selects the particles slot; nothing in this class changes it, so it stays 0 unless set from
    /// outside.
    /// </summary>
    [HideInInspector]
    public int x = 0;

    public GameObject DestroyObj;

    void Update()
    {
        // FindGameObjectWithTag returns a single match, so at most one tagged object is found per
        // frame; the same object gets a fresh two-second Destroy call each frame until it is gone.
        DestroyObj = GameObject.FindGameObjectWithTag("destroy");
        Destroy(DestroyObj, 2f);
    }

    void OnCollisionEnter(Collision other)
    {
        // Both tag checks are plain ifs, but the retag inside the first keeps one object from
        // matching the second check in the same call.
        if (other.gameObject.CompareTag("football"))
        {
            foot.SetActive(true);
            // The int overload of Random.Range excludes the upper bound, giving 0 to 4.
            i = Random.Range(0, 5);
            temp = i;
            // Places the effect 0.3 units above the hit object's world position, but writes it to
            // localPosition, so it lines up only when the particle's parent has no offset.
            particles[x].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
            particles[x].SetActive(true);
            // Retagging stops this object from scoring again on later contacts.
            other.gameObject.tag = "Untagged";
            score += 10;
            // Each hit starts its own one-second timer and none is cancelled, so the first timer
            // to end hides foot, tri and particles[x] even if a newer hit has just shown them.
            StartCoroutine(off());
        }
        if (other.gameObject.CompareTag("bottle"))
        {
            tri.SetActive(true);
            i = Random.Range(0, 5);
            temp = i;
            particles[x].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
            particles[x].SetActive(true);
            other.gameObject.tag = "Untagged";
            score += 20;

            StartCoroutine(off());
        }
    }

    /// <summary>
    /// After one second, hides both indicators, the item particle picked when the timer started,
    /// and particles[x], whatever kind of hit started it.
    /// </summary>
    IEnumerator off()
    {
        // Keeps the index this hit showed, so a hit during that second that picks a new index
        // does not leave this effect active.
        int shown = i;
        yield return new WaitForSeconds(1f);
        foot.SetActive(false);
        tri.SetActive(false);
        itemparticles[shown].SetActive(false);
        particles[x].SetActive(false);
    }
    void OnTriggerEnter(Collider other)
    {
        // Every tag check below is a separate if, and no branch returns early.
        if (other.gameObject.tag == "point")
        {
            tri.SetActive(true);
            // Moving the template first makes Instantiate(prefab) copy it at the pickup's spot.
            prefab.position = other.gameObject.transform.position;
            Instantiate(prefab);
            // Deactivated rather than destroyed, so it stops triggering but stays in the scene.
            other.gameObject.SetActive(false);
            score += 20;
            // Draws the index that later item pickups and off() will use.
            i = Random.Range(0, 5);
            temp = i;
            particles[x].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.3f, other.transform.position.z);
            particles[x].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "speed10")
        {
            // Destroy takes effect at the end of the frame, so other.transform can still be read
            // on the lines below.
            Destroy(other.gameObject);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
            // speed10 maps to itemprops slot 0.
            Instantiate(itemprops[0], other.transform.position, other.transform.rotation);
        }
        // The remaining tags map to fixed itemprops slots: speed20 1, barrier2 2, billboard3 3,
        // folding1 4, billboard2 5, billboard1 6, folding5 7, Cart1 8, bench1 9, booth2 10, booth1
        // 11, warning 12, detour 13.
        if (other.gameObject.tag == "speed20")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[1], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "barrier2")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[2], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "billboard3")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[3], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "folding1")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[4], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "billboard2")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[5], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "billboard1")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[6], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "folding5")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[7], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "Cart1")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[8], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "bench1")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[9], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "booth2")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[10], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "booth1")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[11], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "warning")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[12], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }
        if (other.gameObject.tag == "detour")
        {
            Destroy(other.gameObject);
            Instantiate(itemprops[13], other.transform.position, other.transform.rotation);
            itemparticles[i].transform.localPosition = new Vector3(other.transform.position.x, other.transform.position.y + 0.2f, other.transform.position.z);
            itemparticles[i].SetActive(true);
            StartCoroutine(off());
        }

    }
}
