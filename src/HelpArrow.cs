/*
 * Finds the object tagged HelperTarget once. Each frame it turns toward that object and moves 0.2
 * units forward until it is within 1 unit of it.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityEngine.UI;

public class HelpArrow : MonoBehaviour
{
    public GameObject Hedef;

    void Start()
    {
        Hedef = GameObject.FindWithTag("HelperTarget");
    }

    void Update()
    {
        Vector3 direction = transform.position - Hedef.transform.position;
        transform.LookAt(Hedef.transform.position);

        if (direction.magnitude > 1f)
        {
            transform.Translate(0, 0, 0.2f);
        }
    }
}
