/*
 * Keeps one audio player that survives scene loads and plays game sounds through dedicated
 * AudioSources, one per sound category, so effects of different kinds can overlap without cutting
 * each other off. Callers reach it through the static Instance, which Awake sets. A second copy in
 * a later scene destroys itself, so the first copy keeps playing its music. Effects use
 * PlayOneShot on a source, while music replaces the background source's clip. The two mute toggles
 * separate music from all effect sources.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{
    //Warning must set arrays size according your clip size.
    public AudioClip[] gunSounds;
    public AudioClip meeled1Sound;
    public AudioClip[] playerHurtSound;
    public AudioClip[] playerDieSound;
    public AudioClip[] zombieAttackSound;
    public AudioClip zombieRaiseSound;
    public AudioClip zombieDieSound;
    public AudioClip bombExplosion;
    public AudioClip coinAddSound;
    public AudioClip outOfBullet;
    public AudioClip click;
    public AudioClip[] mainMusic;

    public AudioSource background;
    public AudioSource characterAttack;
    public AudioSource playerGetHurt;
    public AudioSource zombieDead;
    public AudioSource zombieAttack;
    public AudioSource zombieRaise;
    public AudioSource coinAdd;
    public AudioSource explosion;
    public AudioSource uiClick;

    public GameObject hellicopter;

    private static AudioManager instance;

    public static AudioManager Instance
    {
        get { return instance; }
    }


    void Awake()
    {
        // A duplicate, for example one created when the home scene is reloaded, is removed
        // immediately so that Instance keeps pointing to the first object.
        if (instance != null && instance != this)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void PlayGunSound(int _index)
    {
        // _index selects a clip in gunSounds and must be below the array's length, or the array
        // access throws.
        characterAttack.PlayOneShot(gunSounds[_index], 1.0f);
    }
    // Basket melee sound
    public void BasketStick()
    {
        characterAttack.PlayOneShot(meeled1Sound, 1.0f);
    }
    //U can add sound array follow your game 
    public void PlayAudioZombieRise()
    {

        zombieRaise.PlayOneShot(zombieRaiseSound, 1.0f);
    }

    public void PlayZombieAttack()
    {
        // The integer Random.Range excludes its upper bound, so this picks 0, 1 or 2, and
        // zombieAttackSound needs at least three clips.
        int _index = UnityEngine.Random.Range(0, 3);
        zombieAttack.PlayOneShot(zombieAttackSound[_index], 1.0f);
    }

    public void PlayZombieDie()
    {
        zombieDead.PlayOneShot(zombieDieSound, 1.0f);
    }

    public void PlayExplosionBomb()
    {
        explosion.PlayOneShot(bombExplosion, 1.0f);

    }

    public void PlayPlayerHurt(int _index)
    {
        playerGetHurt.PlayOneShot(playerHurtSound[_index], 1.0f);
    }

    public void PlayPlayerDie(int _index)
    {
        // This shares the playerGetHurt source with PlayPlayerHurt, and PlayOneShot lets a hurt
        // clip and a death clip overlap.
        playerGetHurt.PlayOneShot(playerDieSound[_index], 1.0f);

    }

    public void AddCoin()
    {
        coinAdd.PlayOneShot(coinAddSound, 1.0f);
    }

    public void OutOfAmmo()
    {
        characterAttack.PlayOneShot(outOfBullet, 1.0f);
    }

    public void PlayClick()
    {
        uiClick.PlayOneShot(click, 1.0f);
    }

    public void PlayMainMusic(int _index)
    {
        // Assigning the clip and calling Play restarts the music from its start, even when the
        // same index is already playing.
        background.clip = mainMusic[_index];
        background.Play();
    }

    public void SetMusicState(bool _state)
    {
        // Muting leaves playback running, so turning music back on continues the track rather than
        // restarting it.
        background.mute = !_state;
    }

    public void SetSoundState(bool _state)
    {
        // A true _state unmutes every effect source; the background source is left to
        // SetMusicState.
        characterAttack.mute = !_state;
        playerGetHurt.mute = !_state;
        zombieDead.mute = !_state;
        zombieAttack.mute = !_state;
        zombieRaise.mute = !_state;
        coinAdd.mute = !_state;
        explosion.mute = !_state;
        uiClick.mute = !_state;
    }
}
