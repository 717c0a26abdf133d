// Stand-ins for Realistic Car Controller, a bought asset: the car controller's canControl, the
// mobile buttons' control type, and the dashboard, with TotalKmKaydet, the game's own addition.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
    public bool canControl = true;
}

public class RCC_MobileButtons : MonoBehaviour {
    public int controllerType;

    public void ChangeController(int index) {
        controllerType = index;
    }
}

public class RCC_UIDashboardDisplay : MonoBehaviour {
    GameObject car;
    Vector3 lastPosition;
    float metres;

    // Follows the car tagged "PlayerCar" and adds up the distance it moves.
    void Update() {
        if (car == null) {
            car = GameObject.FindWithTag("PlayerCar");
            if (car == null) return;
            lastPosition = car.transform.position;
        }
        metres += (car.transform.position - lastPosition).magnitude;
        lastPosition = car.transform.position;
    }

    /// <summary>
    /// Adds the whole metres driven since the last call to PlayerPrefs "TotalKm".
    /// </summary>
    public void TotalKmKaydet() {
        Update();
        int whole = Mathf.FloorToInt(metres);
        metres -= whole;
        PlayerPrefs.SetInt("TotalKm", PlayerPrefs.GetInt("TotalKm") + whole);
    }
}
