/*
 * Handles the teleport prompt, the map and health: entering a Teleport trigger shows the E prompt
 * and stores that teleport, leaving hides the prompt, and releasing E opens the GameManager's map.
 * Touching a Damage-tagged collider costs one health point.
 */
using UnityEngine;

public class PlayerSignals : MonoBehaviour
{
    [SerializeField]
    GameObject E;
    [SerializeField]
    float VelocidadMov;
    Transform Teleport;
    public int MaxHealth;
    public int CurrentHealth;
    void Start()
    {
        E.SetActive(false);
    }

    void Update()
    {
        // Runs every frame, so a box collider disabled elsewhere stays off at most until this
        // Update.
        GetComponent<BoxCollider2D>().enabled = true;
        if (Input.GetKeyUp(KeyCode.E))
        {
            GameManager.GetInstancia().mapa.SetActive(true);
            
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Teleport"))
        {
            E.SetActive(true);
            Teleport = other.transform;
        }

    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Teleport"))
        {
            E.SetActive(false);
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Damage"))
        {
            GetDamage(1);
        }
    }

   public void GetDamage(int dano)
    {
        CurrentHealth = CurrentHealth - dano;
        // Zero or below counts as death, so GameOver is called again on each later hit.
        if (CurrentHealth <= 0)
        {
             GameManager.GetInstancia().GameOver(false);
        }
    }
}
