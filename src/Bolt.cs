using UnityEngine;

/// <summary>
/// One bolt of a spell card, from BattleManager's magic pools. While active it stands in
/// BattleManager.OnBolts; it hits each monster it touches and turns off off screen or on Battle_Reset.
/// </summary>
public class Bolt : MonoBehaviour
{
    public int element;
    int power;
    BattleManager BM;

    void Awake()
    {
        BM = FindObjectOfType<BattleManager>();
    }

    public void init(int _power)
    {
        power = _power;
    }

    void OnEnable()
    {
        BM.OnBolts.Add(gameObject);
        EventManager.StartListening(MyEvent.Battle_Reset, Off);
    }

    void OnDisable()
    {
        BM.OnBolts.Remove(gameObject);
        EventManager.StopListening(MyEvent.Battle_Reset, Off);
    }

    void Off()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        Vector3 v = Camera.main.WorldToViewportPoint(transform.position);
        if (v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1)
        {
            Off();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Monster mon = other.GetComponent<Monster>();
        if (mon != null)
        {
            mon.Hit(power, element);
        }
    }
}
