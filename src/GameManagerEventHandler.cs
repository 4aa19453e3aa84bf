/*
 * Routes bus events to GameManager calls, music crossfades and on-screen feedback. HandleEventer
 * switches on the event type: gameplay events forward to GameManager, while music changes fade
 * MenuBGSound and BackGroundGameplaySound against each other through the shared Fader1/Fader2
 * tweens. NewHighScore and AchievementReached are queued on an EventChainingManager, and each
 * queued action calls its callback when its 3-second fade completes. LevelEnd resets that queue
 * and completes any running record or achievement tween before ending the game. Start must run
 * before events arrive, since it caches GameManager, the regular gameplay clip and the queue.
 */
using System;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRAUtils;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using QUADETRA;

public class GameManagerEventHandler : EventerHandler
{
    private GameManager GameManagerInstance;
    public GameObject BottomHalf;
    public GameObject BGBlur;
    public GameObject BackParticles;
    public GameObject OpacityPacMan;
    public GameObject NewRecord;

    private bool StillInBackGround = false;

    //Tween change between background music by fading out one and fading into the other
    private Tweener Fader1, Fader2;

    //Main Game Sound Audio Clip
    private AudioClip acRegularAudioGameplay;

    //Achievement
    public UnityEngine.UI.Image tAchievementImage;

    //PlayerTransform
    public Transform tPlayerTransform;

    /// <summary>
    /// Created in Start, fed the record and achievement actions, and reset at LevelEnd.
    /// </summary>
    private EventChainingManager UserEventsManager;

    /// <summary>
    /// Kept so EndOfGameEventReset can force both fades to finish when a game ends.
    /// </summary>
    private Tweener tNewRecordTweener, tAchievementReachedTweener;

    private void Start()
    {
        GameManagerInstance = GameManager.instance;

        // The original gameplay clip is cached here so LevelEnd can restore it after the "Rodrigo"
        // skin has swapped it out.
        acRegularAudioGameplay = GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().clip;

        UserEventsManager = new EventChainingManager();
    }

    public override void HandleEventer(IEventer eventer)
    {
        switch (eventer.Type)
        {
            case EventerType.Tutorial:
                // Cancels a menu-music fade still pending from the last LevelEnd (up to 4 seconds
                // later), so menu music does not fade back in over a new game.
                CancelInvoke("ChangeToBackGroundMusic");
                // With the "Rodrigo" skin, the gameplay source takes the clip from the
                // RodrigoBGSound object and starts it.
                if (SingletonGO<SSManager>.Instance.GetActiveSkinName() == "Rodrigo")
                {
                    GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().clip = GameObject.FindGameObjectWithTag("RodrigoBGSound").GetComponent<AudioSource>().clip;
                    GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().Play();
                }

                // The crossfade happens only when menu music is still audible; otherwise gameplay
                // music keeps its current volume.
                if (GameObject.FindGameObjectWithTag("MenuBGSound").GetComponent<AudioSource>().isPlaying)
                {
                    // Earlier fades are killed so two tweens never drive the same volume at once.
                    Fader1.Kill();
                    Fader2.Kill();
                    // Gameplay music starts silent so the 3-second fade below brings it up from 0
                    // to 1 while the menu music falls from its volume to 0 and is then stopped.
                    GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().volume = 0;
                    Fader1 = GameObject.FindGameObjectWithTag("MenuBGSound").GetComponent<AudioSource>().DOFade(0, 3).OnComplete(() =>
                    {
                        GameObject.FindGameObjectWithTag("MenuBGSound").GetComponent<AudioSource>().Stop();
                    });
                    GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().Play();
                    Fader2 = GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().DOFade(1, 3);
                }
                break;
            case EventerType.LevelStart:
                // The GameManager component is enabled before StartGame runs.
                GameManagerInstance.enabled = true;
                GameManagerInstance.StartGame();
                break;
            case EventerType.NewHighScore:
                // Queued rather than run directly, so the record fade waits its turn behind other
                // queued feedback.
                UserEventsManager.EnqueueAction(NewRecordReached);
                break;
            // Collecting an orb and losing one both lead to the same respawn call.
            case EventerType.OrbCollected:
                GameManagerInstance.SpawnCollectibles();
                break;
            case EventerType.OrbDestroyed:
                GameManagerInstance.SpawnCollectibles();
                break;
            // A diamond counts as a special collectable and also adds diamond score; ice only
            // counts as a special collectable.
            case EventerType.DiamondCollected:
                GameManagerInstance.SpecialCollectableCollected();
                GameManagerInstance.AddDiamondScore();
                break;
            case EventerType.IceCollected:
                GameManagerInstance.SpecialCollectableCollected();
                break;
            case EventerType.AchievementReached:
                UserEventsManager.EnqueueAction(AchievementReached);
                break;
            case EventerType.LevelEnd:
                // The queue is cleared first, then the running fades are completed, which runs
                // their OnComplete handlers at once and hides the record sprite and achievement
                // image.
                UserEventsManager.Reset();
                EndOfGameEventReset();

                if (SingletonGO<SSManager>.Instance.GetActiveSkinName() == "Rodrigo")
                {
                    // Invoke runs after this handler returns, so the Play call below has already
                    // set isPlaying, which the crossfade in ChangeToBackGroundMusic requires.
                    Invoke("ChangeToBackGroundMusic", 0);
                    GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().clip = acRegularAudioGameplay;
                    GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().Play();
                }
                else {
                    // Other skins return to menu music after 4 seconds, unless a Tutorial event
                    // cancels it first.
                    Invoke("ChangeToBackGroundMusic", 4);
                }
                GameManagerInstance.EndGame();
                break;

            case EventerType.PacManModeStart:
                GameManagerInstance.StopJelliesDance();
                GameManagerInstance.PacManLaunchMode();
                // Gameplay music is paused while the PacMan track plays, and PacManModeEnd calls
                // Play on it again.
                GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().Pause();
                GameObject.FindGameObjectWithTag("PacManBackGroundSound").GetComponent<AudioSource>().Play();
                GameManagerInstance.SpecialCollectableCollected();
                GameManagerInstance.PacManModeStart();

                // The closing blink starts 0.2 s before the mode ends: with a length of 8, it
                // begins at 7.8 and its last step at 8.3.
                float fKillScreenTimer = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>().PacManModeLength - 0.2f;
                BlinkScreen(fKillScreenTimer);
                break;
            case EventerType.PacManModeEnd:
                GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().Play();
                GameObject.FindGameObjectWithTag("PacManBackGroundSound").GetComponent<AudioSource>().Stop();
                GameManagerInstance.PacManModeEnd();
                GameManagerInstance.MakeJelliesRedance();
                break;
            case EventerType.ColorChanged:
                // Begin by passing the event to the background particle system and blur shader
                BackParticles.GetComponent<ChangeColorTo>().ChangeColor(((ColorChangedEventer)eventer).ChangedColor);
                BGBlur.GetComponent<ChangeColorTo>().ChangeColor(((ColorChangedEventer)eventer).ChangedColorPale);
                break;
            case EventerType.DanceStopped:
                break;
        }
    }

    private void EndOfGameEventReset()
    {
        tAchievementReachedTweener.Complete();
        tNewRecordTweener.Complete();
    }

    /// <summary>
    /// Fades the record sprite's material from white to transparent over 3 seconds. OnStart plays
    /// the sound and particles and shows the sprite. OnComplete hides it and sets it back to white,
    /// so the next run starts opaque, then calls the queue callback.
    /// </summary>
    public void NewRecordReached(EventChainingManager.OnActionCompleted callback)
    {
        //Cache the SpriteRenderer component so that we avoid any garbage calls (STOP CALLING COMPONENTS IN UPDATE)
        SpriteRenderer srRecord = NewRecord.GetComponent<SpriteRenderer>();

        //The sprite starts fully opaque and fades out
        tNewRecordTweener =  srRecord.material.DOColor(ColorManager.Transparent, 3f).OnStart(() => {

            GameObject.FindGameObjectWithTag("NewRecordSound").GetComponent<AudioSource>().Play();
            NewRecord.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
            srRecord.enabled = true;

            srRecord.material.color = ColorManager.White;
            }).OnComplete(() => {
                srRecord.enabled = false;
                srRecord.material.color = ColorManager.White;
                callback();
            });
    }

    /// <summary>
    /// Same 3-second fade as NewRecordReached, applied to the UI achievement image, with a sound
    /// and no particles.
    /// </summary>
    public void AchievementReached(EventChainingManager.OnActionCompleted callback)
    {
        //The image starts fully opaque and fades out
        tAchievementReachedTweener = tAchievementImage.DOColor(ColorManager.Transparent, 3f).OnStart(()=> {
            GameObject.FindGameObjectWithTag("NewRecordSound").GetComponent<AudioSource>().Play();
            tAchievementImage.enabled = true;

            tAchievementImage.color = ColorManager.White;
            }).OnComplete(() => {
            tAchievementImage.enabled = false;
            tAchievementImage.color = ColorManager.White;
            callback();
        });
    }

    /// <summary>
    /// Mirror of the Tutorial crossfade: fades gameplay music out and menu music in, but only if
    /// gameplay music is playing.
    /// </summary>
    private void ChangeToBackGroundMusic()
    {
        if (GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().isPlaying)
        {
            Fader1.Kill();
            Fader2.Kill();
            GameObject.FindGameObjectWithTag("MenuBGSound").GetComponent<AudioSource>().volume = 0;
            Fader1 = GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().DOFade(0, 3).OnComplete(() =>
            {
                GameObject.FindGameObjectWithTag("BackGroundGameplaySound").GetComponent<AudioSource>().Stop();
            });
            GameObject.FindGameObjectWithTag("MenuBGSound").GetComponent<AudioSource>().Play();
            Fader2 = GameObject.FindGameObjectWithTag("MenuBGSound").GetComponent<AudioSource>().DOFade(1, 3);
        }

    }

    private void PacManModeEnded()
    {
        GameManagerInstance.PacManModeEnd();
    }

    /// <summary>
    /// Flashes the overlay image at alpha 140 of the current ColorManager color. Each zero-duration
    /// DOColor with a delay acts as a scheduled color switch. Right away the overlay shows, clears
    /// at 0.05 s, returns at 0.3 s and is deactivated. At the given delay it is reactivated, then
    /// alternates every 0.1 s until delay + 0.5 s, when it is deactivated again.
    /// </summary>
    private void BlinkScreen(float delay = 0)
    {
        Color32 Clr = ColorManager.GetColor();
        // 140 of 255 gives about 55% opacity; ClrNoOpacity is the same color fully transparent.
        Clr = new Color32(Clr.r, Clr.g, Clr.b, 140);
        Color32 ClrNoOpacity = new Color32(Clr.r, Clr.g, Clr.b, 0);
        OpacityPacMan.SetActive(true);

        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().color = Clr;
        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(ClrNoOpacity, 0f).SetDelay(0.05f);
        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(Clr, 0f).SetDelay(0.3f).OnComplete(() =>
        {
            OpacityPacMan.SetActive(false);
        });

        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(ClrNoOpacity, 0f).SetDelay(delay).OnStart(() =>
        {
            OpacityPacMan.SetActive(true);
            // The color is read again when the closing blink begins, because the ColorManager
            // color may have changed since scheduling.
            Clr = ColorManager.GetColor();
            Clr = new Color32(Clr.r, Clr.g, Clr.b, 140);
            OpacityPacMan.GetComponent<UnityEngine.UI.Image>().color = Clr;
        });

        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(Clr, 0f).SetDelay(delay + 0.1f);
        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(ClrNoOpacity, 0f).SetDelay(delay + 0.2f);
        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(Clr, 0f).SetDelay(delay + 0.3f);
        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(ClrNoOpacity, 0f).SetDelay(delay + 0.4f);
        OpacityPacMan.GetComponent<UnityEngine.UI.Image>().DOColor(Clr, 0f).SetDelay(delay + 0.5f).OnComplete(() =>
        {
            OpacityPacMan.SetActive(false);
        });
    }
}
