/*
 * Keeps the camera at a fixed offset from the Player-tagged object, and on Awake hides each active
 * Canvas before spawning three prefabs from Resources.
 */
using UnityEngine;

public class CamFollower : MonoBehaviour
{
    public GameObject player;
    public Vector3 offSet;


    private void Awake()
    {
        foreach (Canvas item in FindObjectsOfType<Canvas>())
        {
            item.gameObject.SetActive(false);
        }
        Instance("Canvas");
        Instance("SwitchSceneDontDestroy");
        Instance("androidReceiverObj");
    }

    void Instance(string objectName)
    {
        // Renaming gives the instance its prefab name without the (Clone) suffix.
        GameObject go= GameObject.Instantiate(Resources.Load<GameObject>(objectName)); go.name = objectName;
    }

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        offSet = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so the camera uses the player's final position for
        // this frame.
        transform.position = player.transform.position + offSet;
    }
}
