/*
 * Plays background music chosen by the player's name. Start caches the AudioSource on the same
 * object, and SetBGM later swaps its clip and volume and restarts playback.
 */
using Cysharp.Threading.Tasks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BGM : MonoBehaviour
{
    [SerializeField]
    List<AudioClip> BGMs = new List<AudioClip>();
    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }


    public async UniTask SetBGM(Player player)
    {
        
        switch (player.name)
        {
            // The first name uses BGMs[0] at half volume and the second uses BGMs[1] at full
            // volume; any other name leaves the current clip playing.
            case "リファルス":
                Debug.Log(BGMs[0]);
                audioSource.clip = BGMs[0];
                audioSource.volume = 0.5f;
                audioSource.Play();
                break;
            case "ウィッカ":
                Debug.Log(BGMs[1]);
                audioSource.clip = BGMs[1];
                audioSource.volume = 1.0f;
                audioSource.Play();
                break;
        }
        
    }

}
