using UnityEngine;
using UnityEngine.UI;

public class Counter : MonoBehaviour
{
    public int enemyCount;
    Text countText;

    void Start()
    {
        countText = GetComponentInChildren<Text>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Called by name through SendMessage from GameKeeper.EnemyDestroy.
    /// </summary>
    void EnemyDestroy()
    {
        enemyCount++;
        // Pads to thirteen digits, so 42 shows as 0000000000042.
        countText.text = enemyCount.ToString("0000000000000");
    }
}
