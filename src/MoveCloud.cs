/*
 * Moves a cloud along its waypoints in an endless linear loop and, when the player touches an
 * attackable cloud, spawns a burst effect, adds to the parent's crushed-cloud count, plays its
 * sound and removes the cloud.
 */
using UnityEngine;
using DG.Tweening;

public class MoveCloud : MonoBehaviour
{
    public enum MoveType
    {
        none,
        path,
        circle,
    }

    [SerializeField]private MoveType moveType;
    [SerializeField]private GameObject[] path;
    [SerializeField]private float radius;       //circleのみ
    [SerializeField]private float time;

    [SerializeField][Tooltip("攻撃可能か")]private bool attackable;
    [SerializeField]private GameObject destroyParticle;

    CrushCloudGame crushCloudGame;

    // Start is called before the first frame update
    void Start()
    {
        if(moveType == MoveType.path)
        {
            // Waypoint positions are read once at start, so moving the waypoints later doesn't
            // change the path.
            Vector3[] pathVec3 = new Vector3[path.Length];
            for(int i = 0;i < path.Length;i++){
                pathVec3[i] = path[i].transform.position;
            }
            transform.DOPath(pathVec3,time,PathType.Linear,PathMode.Full3D,10).SetEase(Ease.Linear).SetLoops(-1);
        }

        // The cloud must be a child of an object holding CrushCloudGame for the trigger handler to
        // work.
        crushCloudGame = this.transform.parent.GetComponent<CrushCloudGame>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(attackable)
            {
                Instantiate(destroyParticle,transform.position,Quaternion.identity);
                crushCloudGame.crushedCloudNum += 1;
                // SendMessage calls a method named GetSound on the components of the parent
                // object.
                crushCloudGame.SendMessage("GetSound");
                Destroy(gameObject);
                return;
            }
        }
    }
}
