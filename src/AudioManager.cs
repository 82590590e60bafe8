using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the sound effects. Like DontDestroy, the first copy survives scene loads and later copies
/// destroy themselves.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instancia;
    [SerializeField] List<AudioClip> sonidos;
    AudioSource m_Audio;

    void Awake()
    {
        if (instancia != null)
        {
            Destroy(gameObject);
            return;
        }
        instancia = this;
        m_Audio = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySFX(int numero)
    {
        m_Audio.PlayOneShot(sonidos[numero]);
    }
}
