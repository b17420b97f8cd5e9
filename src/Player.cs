using UnityEngine;

//プレイヤーの移動、ジャンプ、UIの表示
public class Player : MonoBehaviour
{
    [SerializeField] float speed = 5;
    [SerializeField] float jumpPower = 5;
    [SerializeField] GameObject ui;

    public bool cannotJump;
    bool canMove = true;

    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        //会話中などは動かない
        if (!canMove)
        {
            return;
        }

        transform.Translate(new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical")) * speed * Time.deltaTime);

        if (Input.GetButtonDown("Jump") && !cannotJump)
        {
            rb.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
        }
    }

    public void CannotMove()
    {
        canMove = false;
    }

    public void CanMove()
    {
        canMove = true;
    }

    public void HideUI()
    {
        ui.SetActive(false);
    }

    public void ShowUI()
    {
        ui.SetActive(true);
    }
}
