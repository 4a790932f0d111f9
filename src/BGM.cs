/*
 * Switches the music on one AudioSource: to the chase clip when AnimalAI.run first turns true, and
 * to the failed or complete clip when GameplayControl raises its events. Handlers are attached
 * only while enabled.
 */
using UnityEngine;

public class BGM : MonoBehaviour {
    private AudioSource myAudio;
    public AudioClip levelCompleteSFX;
    public AudioClip levelFailedSFX;
    public AudioClip chaseSFX;

    /// <summary>
    /// Latch so the chase clip starts only once, instead of restarting every frame while run stays
    /// true.
    /// </summary>
    private bool chaseBegun;

    void Start(){
        chaseBegun = false;
    }
    void Awake (){
        // Awake runs before OnEnable, so the source is set before any handler can fire.
        myAudio = GetComponent<AudioSource> ();
    }

    void OnEnable(){
        GameplayControl.gameOverEvent += GameOverMusic;
        GameplayControl.levelCompleteEvent += LevelCompleteMusic;
    }

    void OnDisable(){
        GameplayControl.gameOverEvent -= GameOverMusic;
        GameplayControl.levelCompleteEvent -= LevelCompleteMusic;
    }

    void Update(){
        if (!chaseBegun && AnimalAI.run) {
            chaseBegun = true;
            myAudio.volume = 0.6f;
            myAudio.clip = chaseSFX;
            myAudio.Play ();
        }
    }

    void GameOverMusic(){
        myAudio.volume = 0.6f;
        myAudio.clip = levelFailedSFX;
        // The failed clip plays once, while the complete clip loops.
        myAudio.loop = false;
        myAudio.Play ();
    }

    void LevelCompleteMusic(){
        myAudio.volume = 0.6f;
        myAudio.clip = levelCompleteSFX;
        myAudio.loop = true;
        myAudio.Play ();
    }
}
