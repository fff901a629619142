/*
 * Slides a lobby button up into its slot at y = -235 + 65 × buttonPosition, so position 2 lands at
 * -105. Each enable restarts the button at -235 unless firstEnter is set, in which case it appears
 * in place. Update moves it at 200 × (buttonPosition + 1) units per second, so buttons in higher
 * slots move faster.
 */
using UnityEngine;

public class MainButtonControl : MonoBehaviour
{
    public byte buttonPosition;
    private float offsetPosition = -235;
    private float positionInterval = 65;
    private Vector3 showPosition = Vector3.zero;

    private float moveSpeed = 200;



    void Awake()
    {
        showPosition = new Vector3(transform.localPosition.x, offsetPosition + positionInterval * buttonPosition, transform.localPosition.z);

        moveSpeed *= (buttonPosition + 1);
    }

    void Start()
    {

    }

    void OnEnable()
    {
        if (GameData.firstEnter)
        {
            transform.localPosition = showPosition;
            return;
        }
        transform.localPosition = new Vector3(transform.localPosition.x, offsetPosition, transform.localPosition.z);
    }

    void Update()
    {
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, showPosition, moveSpeed * Time.deltaTime);
    }
}
