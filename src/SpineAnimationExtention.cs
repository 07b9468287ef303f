/*
 * Plays all animations of a Spine skeleton back to back as one sequence and shows story dialogue
 * when animation events ask for it. Init copies the clips and subscribes HandleEvent but leaves
 * playback paused until Play. Each Update advances time scaled by PlaySpeed and moves dialogue
 * labels onto their bones. When a clip ends, Update starts the next one; after the last clip it
 * pauses, rewinds to the first clip and raises endEvent. Labels attached by events are released
 * when the next clip begins.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;
using AnimationState = Spine.AnimationState;

public class SpineAnimationExtention : SkeletonAnimation
{
    public delegate void EndAnimation();
    public delegate bool PlaySound(int id);
    public delegate void ReleaseDialogue();
    /// <summary>
    /// Raised once after the last clip of the sequence finishes.
    /// </summary>
    public EndAnimation endEvent;
    /// <summary>
    /// Receives the hash code of a sound event's string and returns false when no sound matches,
    /// which gets logged.
    /// </summary>
    public PlaySound soundEvent;
    /// <summary>
    /// Invoked before each move to a following clip, so it must be assigned before playback reaches
    /// the end of any clip that has a successor.
    /// </summary>
    public ReleaseDialogue releaseCallback;
    /// <summary>
    /// Clips in skeleton-data order; currentAnimIndex indexes both this list and the skeleton's own
    /// list, whose durations Update reads.
    /// </summary>
    private List<Spine.Animation> animations = new List<Spine.Animation>();
    private bool pause = false;
    /// <summary>
    /// Seconds into the current clip; reset to 0 at each clip change, so time past a clip's end is
    /// not carried over.
    /// </summary>
    private float playedTime = 0;

    /// <summary>
    /// Pairs of bone and label transform that UpdateDialaugeTransform keeps aligned every frame
    /// until the next clip starts.
    /// </summary>
    private List<KeyValuePair<Bone , Transform>> dialogueTransforms = new List<KeyValuePair<Bone, Transform>>();

    /// <summary>
    /// Values of an event's integer payload; HandleEvent ignores any other value.
    /// </summary>
    private enum eEventType : int
    {
        sound = 1,
        dialogue = 2
    }
    private int currentAnimIndex;

    private float playSpeed = 1.0f;
    /// <summary>
    /// Multiplies frame time in Update(); 1 is normal speed, 0 freezes progress without pausing.
    /// </summary>
    public float PlaySpeed
    {
        set
        {
            playSpeed = value;
        }
        get
        {
            return playSpeed;
        }
    }

    SpineAnimationControllerBase owner;

    // Use this for initialization
    public void Init(SpineAnimationControllerBase owner)
    {
        this.owner = owner;
        animations.Clear();
        dialogueTransforms.Clear();

        foreach (var animationInfo in state.Data.SkeletonData.Animations)
        {
            animations.Add(animationInfo);
        }

        state.Event += new AnimationState.EventDelegate(HandleEvent);
        // Stays paused until Play starts the current clip.
        pause = true;
    }

    public void Skip()
    {
        // Remaining time of the current clip; adding it to playedTime and passing it to Update
        // makes the end-of-clip check pass, unless playback is paused, in which case Update does
        // nothing.
        float difference = animations[currentAnimIndex].Duration - playedTime;

        playedTime += difference;

        Update(difference);
    }

    public void Play()
    {
        state.SetAnimation(0, animations[currentAnimIndex], false);
        playedTime = 0;
        pause = false;
    }

    public void Pause()
    {
        // Toggles, so calling it twice resumes playback.
        pause = !pause;
    }

    void HandleEvent(AnimationState state, int trackIndex, Spine.Event e)
    {
        // An event whose integer is 1 plays a sound; one whose integer is 2 attaches a dialogue
        // label.
        switch ((eEventType)e.Data.Int)
        {
            case eEventType.sound:
                if (soundEvent != null && !soundEvent(e.Data.String.GetHashCode()))
                {
                    MafiaDebug.Debug.Log("Can't find this sound file " + e.Data.String);
                }
                break;

            case eEventType.dialogue:
                Spine.Bone bone = Spine.Unity.SpineBone.GetBone(e.Data.String , this);
                if(null == bone)
                {
                    MafiaDebug.Debug.Log("Can't find this bone " + e.Data.String );
                }

                bool resutl = false;
                MasterData.MasterCutSceneDialogueInfo dialogueInfo = null;
                // Dialogue info comes from the master table's cutscene dictionary when the master
                // table is loaded; if it is not loaded or the key is missing, the CSV dialogue
                // table is tried.
                if (MasterTable.Instance != null
                    && MasterTable.Instance.master_dialogue != null)
                {
                    resutl = MasterTableClassified.Instance.master_cutscene_dialogue_dic.TryGetValue(e.Data.String, out dialogueInfo);
                }

                if (!resutl && null != CSVManager.Instance.dialogueTable)
                {
                    resutl = CSVManager.Instance.dialogueTable.GetInfo(e.Data.String, out dialogueInfo);
                    if (!resutl)
                    {
                        MafiaDebug.Debug.Log("Can't find this dialogueInfo " + e.Data.String);
                    }
                }
                // A label is shown only when both the bone and the dialogue info were found and
                // the owner supplies a dialogue.
                if (null != bone && resutl)
                {
                    StoryDialogue dialogue = owner.GetDialogue();
                    if (null != dialogue)
                    {
                        // Font colour channels are stored as 0-255, so 255, 128, 0 becomes roughly
                        // (1, 0.5, 0).
                        dialogue.SetLabelValue(
                              (int)dialogueInfo.DialogueWidth
                            , (int)dialogueInfo.DialogueHeight
                            , (int)dialogueInfo.FontSize
                            , new Color(dialogueInfo.FontRed / 255f, dialogueInfo.FontGreen / 255f, dialogueInfo.FontBlue / 255f)
                            , Localization.Get(e.Data.String));
                        dialogue.SetValue(dialogueInfo.Duration, dialogueInfo.FadeinTime, dialogueInfo.FadeOutTime);

                        // Registering the pair makes the label follow the bone on every later
                        // Update.
                        KeyValuePair<Bone, Transform> dialogueTransform =
                            new KeyValuePair<Bone, Transform>(bone , dialogue.label.transform);

                        dialogueTransforms.Add(dialogueTransform);
                    }
                }
                break;
        }
    }

    public override void Update()
    {
        // Scales frame time, e.g. 0.016 s at PlaySpeed 2 advances the sequence by 0.032 s.
        Update(Time.deltaTime * playSpeed);
    }

    public override void Update(float deltaTime)
    {
        // While paused the skeleton is not advanced, so labels and playedTime freeze too.
        if (pause) return;
        base.Update(deltaTime);

        playedTime += deltaTime;

        UpdateDialaugeTransform();

        // Reads the duration from the skeleton data, which holds the same clips in the same order
        // as animations.
        if (playedTime >= state.Data.SkeletonData.Animations.Items[currentAnimIndex].Duration)
        {
            playedTime = 0;
            ++currentAnimIndex;
            if (currentAnimIndex < animations.Count)
            {
                // Labels of the finished clip are released and forgotten before the next clip
                // starts without looping.
                releaseCallback();
                dialogueTransforms.Clear();
                state.SetAnimation(0, animations[currentAnimIndex], false);
            }
            else
            {
                // After the final clip: pause, rewind to the first clip so Play restarts the
                // sequence, then notify.
                pause = true;
                currentAnimIndex = 0;
                if (endEvent != null)
                    endEvent();
            }
        }
    }

    void UpdateDialaugeTransform()
    {
        if (null == skeleton) return;

        if(0 < dialogueTransforms.Count)
        {
            foreach (var dialogueTransform in dialogueTransforms)
            {
                if (null == dialogueTransform.Key || null == dialogueTransform.Value) continue;
                // Mirroring by exactly one of FlipX or FlipY reverses the bone's rotation
                // direction; both flips together cancel out.
                float sign = skeleton.FlipX ^ skeleton.FlipY ? -1 : 1;
                // A label that is a direct child takes the bone's skeleton-space position and
                // rotation as local values; any other label is converted to world space through
                // this transform.
                if (dialogueTransform.Value.parent == transform)
                {
                    dialogueTransform.Value.localPosition = new Vector3(dialogueTransform.Key.WorldX, dialogueTransform.Key.WorldY, 0);
                    Vector3 face = this.transform.localRotation.eulerAngles;
                    dialogueTransform.Value.localRotation = Quaternion.Euler(face.x, face.y, dialogueTransform.Key.Rotation * sign);
                }
                else
                {
                    Vector3 changedPos = this.transform.TransformPoint(new Vector3(dialogueTransform.Key.WorldX, dialogueTransform.Key.WorldY, 0));
                    dialogueTransform.Value.position = changedPos;
                    Vector3 face = this.transform.rotation.eulerAngles;
                    dialogueTransform.Value.rotation = Quaternion.Euler
                        (face.x, face.y, this.transform.rotation.eulerAngles.z + dialogueTransform.Key.Rotation * sign);
                }
                // Label scale always copies the bone's scale, in both branches.
                dialogueTransform.Value.localScale = new Vector3(dialogueTransform.Key.ScaleX, dialogueTransform.Key.ScaleY, 1);
            }
        }
    }
}
