/*
 * Builds Unity Transform animation clips at run time and plays them on a game object. Each public
 * method reads the object's current local position, rotation or scale and turns it into curves:
 * linear ones for straight moves, scales and rotations, or 70 or 180 sampled keyframes for
 * parabola, circle and arc paths. Each one first makes sure an Animation component exists and
 * removes any earlier clip with the same name. It then adds an optional end event that calls
 * stopFunctionName, registers the clip under clipName and plays it unless play is false. Start
 * values are read when the method is called, so a second call made mid-flight starts from wherever
 * the object is at that moment.
 */
using System;
using UnityEngine;

public static class AnimationFactory
{

    /// <summary>
    /// Moves the object along y = a·t² + b·|t| as x goes from its current value by moveToX (an
    /// offset, not a target). The z rotation component is stepped from 0 toward rotateToZ at the
    /// same time. The clip lasts |moveToX| seconds, so one unit of x takes one second.
    /// </summary>
    public static void FlyOutParabola(GameObject obj, float a, float b, float moveToX, float rotateToZ, string clipName, string stopFunctionName = null, bool play = true)
    {
        AddAnimation(obj);
        DeleteClipIfExists(obj, clipName);
        int numberOfPoints = 70;
        Keyframe[] keyframesX = new Keyframe[numberOfPoints];
        Keyframe[] keyframesY = new Keyframe[numberOfPoints];
        Keyframe[] keyframesZ = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRX = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRY = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRZ = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRW = new Keyframe[numberOfPoints];
        // Example: moveToX = 7 gives tstep = 0.1. t then runs 0, 0.1 … 6.9, so the last key sits
        // at 69/70 of the offset, not at the full offset.
        float tstep = moveToX / numberOfPoints;
        float t = 0;
        float y = 0;
        float RtoZ = 0;
        float RzStep = rotateToZ / numberOfPoints;
        for (int i = 0; i < numberOfPoints; i++)
        {
            // Example: a = -1, b = 2 at t = 1 gives y = 1, and at t = 2 it gives y = 0. The path
            // rises and comes back to the start height. With a negative moveToX, |t| keeps the
            // shape mirrored to the left.
            y = a * (t * t) + b * Mathf.Abs(t);
            // |t| is used as the key time because t is negative when moveToX is negative, and
            // keyframe times must increase from 0.
            keyframesX[i] = new Keyframe(Mathf.Abs(t), obj.transform.localPosition.x + t);
            keyframesY[i] = new Keyframe(Mathf.Abs(t), obj.transform.localPosition.y + y);
            keyframesZ[i] = new Keyframe(Mathf.Abs(t), obj.transform.localPosition.z);
            // The step is added before the key is written, so the first z key is RzStep and the
            // last is rotateToZ. Example: rotateToZ = 0.7 gives 0.01 first and 0.7 last.
            RtoZ += RzStep;
            keyframesRX[i] = new Keyframe(Mathf.Abs(t), 0);
            keyframesRY[i] = new Keyframe(Mathf.Abs(t), 0);
            keyframesRZ[i] = new Keyframe(Mathf.Abs(t), RtoZ);
            // The rotation curves set raw quaternion components: x and y stay 0 and w stays 1,
            // while only z changes.
            keyframesRW[i] = new Keyframe(Mathf.Abs(t), 1);
            t += tstep;
        }
        AnimationCurve curveX = new AnimationCurve(keyframesX);
        AnimationCurve curveY = new AnimationCurve(keyframesY);
        AnimationCurve curveZ = new AnimationCurve(keyframesZ);
        AnimationCurve curveRX = new AnimationCurve(keyframesRX);
        AnimationCurve curveRY = new AnimationCurve(keyframesRY);
        AnimationCurve curveRZ = new AnimationCurve(keyframesRZ);
        AnimationCurve curveRW = new AnimationCurve(keyframesRW);
        var clip = new AnimationClip();
        // An empty path binds each curve to the Transform of the object that owns the Animation
        // component.
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.y", curveY);
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.z", curveZ);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.x", curveRX);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.y", curveRY);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.w", curveRW);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.z", curveRZ);
        if (stopFunctionName != null)
        {
            AnimationEvent stopEvent = new AnimationEvent();
            stopEvent.functionName = stopFunctionName;
            // The event is placed at the clip's nominal length |moveToX|, which is just after the
            // last keyframe at 69/70 of that value.
            stopEvent.time = Mathf.Abs(moveToX);
            clip.AddEvent(stopEvent);
        }
        obj.animation.AddClip(clip, clipName);
        // Layer 1 is set after AddClip because the state only exists once the clip has been added
        // under clipName.
        obj.animation[clipName].layer = 1;
        if (play)
            obj.animation.Play(clipName);
    }

    /// <summary>
    /// Moves, rotates and scales in one clip. The duration is derived from the straight-line
    /// distance and moveSpeed, and rotation and scale are spread over that same duration.
    /// </summary>
    public static void FlyXYZRotateXYZWScaleXYZ(GameObject obj, Vector3 moveTo, float moveSpeed, Quaternion rotateTo, Vector3 scaleTo, string clipName, string stopFunctionName = null, bool play = true)
    {
        AddAnimation(obj);
        DeleteClipIfExists(obj, clipName);
        float distance = (obj.transform.localPosition - moveTo).magnitude;
        // Example: from (0,0,0) to (3,4,0) at moveSpeed 2 gives distance 5 and time 2.5 s. If
        // moveTo is the current position, time is 0 and the rotation and scale curves have zero
        // length.
        float time = distance / moveSpeed;
        var clip = new AnimationClip();
        // Equals compares the exact components, so only channels whose target differs get curves.
        // Channels without curves are not driven by this clip.
        if (!moveTo.Equals(obj.transform.localPosition))
        {
            AnimationCurve curveX = AnimationCurve.Linear(0, obj.transform.localPosition.x, time, moveTo.x);
            AnimationCurve curveY = AnimationCurve.Linear(0, obj.transform.localPosition.y, time, moveTo.y);
            AnimationCurve curveZ = AnimationCurve.Linear(0, obj.transform.localPosition.z, time, moveTo.z);
            clip.SetCurve(String.Empty, typeof(Transform), "localPosition.x", curveX);
            clip.SetCurve(String.Empty, typeof(Transform), "localPosition.y", curveY);
            clip.SetCurve(String.Empty, typeof(Transform), "localPosition.z", curveZ);
        }
        if (!rotateTo.Equals(obj.transform.localRotation))
        {
            // Each quaternion component is interpolated on its own linear curve.
            AnimationCurve curveRX = AnimationCurve.Linear(0, obj.transform.localRotation.x, time, rotateTo.x);
            AnimationCurve curveRY = AnimationCurve.Linear(0, obj.transform.localRotation.y, time, rotateTo.y);
            AnimationCurve curveRZ = AnimationCurve.Linear(0, obj.transform.localRotation.z, time, rotateTo.z);
            AnimationCurve curveRW = AnimationCurve.Linear(0, obj.transform.localRotation.w, time, rotateTo.w);
            clip.SetCurve(String.Empty, typeof(Transform), "localRotation.x", curveRX);
            clip.SetCurve(String.Empty, typeof(Transform), "localRotation.y", curveRY);
            clip.SetCurve(String.Empty, typeof(Transform), "localRotation.z", curveRZ);
            clip.SetCurve(String.Empty, typeof(Transform), "localRotation.w", curveRW);
        }
        if (!scaleTo.Equals(obj.transform.localScale))
        {
            AnimationCurve curveSX = AnimationCurve.Linear(0, obj.transform.localScale.x, time, scaleTo.x);
            AnimationCurve curveSY = AnimationCurve.Linear(0, obj.transform.localScale.y, time, scaleTo.y);
            AnimationCurve curveSZ = AnimationCurve.Linear(0, obj.transform.localScale.z, time, scaleTo.z);
            clip.SetCurve(String.Empty, typeof(Transform), "localScale.x", curveSX);
            clip.SetCurve(String.Empty, typeof(Transform), "localScale.y", curveSY);
            clip.SetCurve(String.Empty, typeof(Transform), "localScale.z", curveSZ);
        }
        if (stopFunctionName != null)
        {
            AnimationEvent stopEvent = new AnimationEvent();
            stopEvent.functionName = stopFunctionName;
            // The event is placed at the end of the derived duration.
            stopEvent.time = time;
            clip.AddEvent(stopEvent);
        }
        obj.animation.AddClip(clip, clipName);
        obj.animation[clipName].layer = 1;
        if (play)
            obj.animation.Play(clipName);
    }

    /// <summary>
    /// Scales linearly over a fixed duration given by the caller. Curves are always built, even
    /// when scaleTo already equals the current scale.
    /// </summary>
    public static void Scale(GameObject obj, Vector3 scaleTo, float time, string clipName, string stopFunctionName = null, bool play = true)
    {
        AddAnimation(obj);
        DeleteClipIfExists(obj, clipName);

        var clip = new AnimationClip();
        AnimationCurve curveSX = AnimationCurve.Linear(0, obj.transform.localScale.x, time, scaleTo.x);
        AnimationCurve curveSY = AnimationCurve.Linear(0, obj.transform.localScale.y, time, scaleTo.y);
        AnimationCurve curveSZ = AnimationCurve.Linear(0, obj.transform.localScale.z, time, scaleTo.z);
        clip.SetCurve(String.Empty, typeof(Transform), "localScale.x", curveSX);
        clip.SetCurve(String.Empty, typeof(Transform), "localScale.y", curveSY);
        clip.SetCurve(String.Empty, typeof(Transform), "localScale.z", curveSZ);
        if (stopFunctionName != null)
        {
            AnimationEvent stopEvent = new AnimationEvent();
            stopEvent.functionName = stopFunctionName;
            stopEvent.time = time;
            clip.AddEvent(stopEvent);
        }
        obj.animation.AddClip(clip, clipName);
        obj.animation[clipName].layer = 1;
        if (play)
            obj.animation.Play(clipName);
    }

    /// <summary>
    /// Rotates by running each quaternion component linearly from the current local rotation to
    /// rotateTo over animationTime seconds.
    /// </summary>
    public static void Rotate(GameObject obj, Quaternion rotateTo, float animationTime, string clipName, string stopFunctionName = null, bool play = true)
    {
        AddAnimation(obj);
        DeleteClipIfExists(obj, clipName);

        var clip = new AnimationClip();
        AnimationCurve curveRX = AnimationCurve.Linear(0, obj.transform.localRotation.x, animationTime, rotateTo.x);
        AnimationCurve curveRY = AnimationCurve.Linear(0, obj.transform.localRotation.y, animationTime, rotateTo.y);
        AnimationCurve curveRZ = AnimationCurve.Linear(0, obj.transform.localRotation.z, animationTime, rotateTo.z);
        AnimationCurve curveRW = AnimationCurve.Linear(0, obj.transform.localRotation.w, animationTime, rotateTo.w);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.x", curveRX);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.y", curveRY);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.z", curveRZ);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.w", curveRW);
        if (stopFunctionName != null)
        {
            AnimationEvent stopEvent = new AnimationEvent();
            stopEvent.functionName = stopFunctionName;
            stopEvent.time = animationTime;
            clip.AddEvent(stopEvent);
        }
        obj.animation.AddClip(clip, clipName);
        obj.animation[clipName].layer = 1;
        if (play)
            obj.animation.Play(clipName);
    }

    /// <summary>
    /// Moves the object along a circle of radius R between the angles fi.x and fi.y (in radians,
    /// since Mathf.Cos is used). The z rotation component is stepped toward rotateToZ, and the 70
    /// keys are spread evenly over animationTime.
    /// </summary>
    public static void CircleMove(GameObject obj, float R, Vector2 fi, Vector2 center, float rotateToZ, float animationTime, string clipName, string stopFunctionName = null, bool play = true)
    {
        AddAnimation(obj);
        DeleteClipIfExists(obj, clipName);
        int numberOfPoints = 70;
        Keyframe[] keyframesX = new Keyframe[numberOfPoints];
        Keyframe[] keyframesY = new Keyframe[numberOfPoints];
        Keyframe[] keyframesZ = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRX = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRY = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRZ = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRW = new Keyframe[numberOfPoints];
        // Example: fi = (0, π) gives fiStep ≈ 0.0449. The last sampled angle is π·69/70, not π
        // itself.
        float fiStep = (fi.y - fi.x) / numberOfPoints;
        float fi_i = fi.x;
        float x, y;
        float RtoZ = 0;
        float RzStep = rotateToZ / numberOfPoints;
        float t = 0;
        float tStep = animationTime / numberOfPoints;
        for (int i = 0; i < numberOfPoints; i++)
        {
            // Positions are offsets added to the current position, so the object starts in place
            // only when center + R·(cos fi.x, sin fi.x) is zero. Example: R = 2, center = (-2, 0)
            // and fi.x = 0 make that first offset (0, 0).
            x = center.x + R * Mathf.Cos(fi_i);
            y = center.y + R * Mathf.Sin(fi_i);
            keyframesX[i] = new Keyframe(t, obj.transform.localPosition.x + x);
            keyframesY[i] = new Keyframe(t, obj.transform.localPosition.y + y);
            keyframesZ[i] = new Keyframe(t, obj.transform.localPosition.z);
            RtoZ += RzStep;
            keyframesRX[i] = new Keyframe(t, 0);
            keyframesRY[i] = new Keyframe(t, 0);
            keyframesRZ[i] = new Keyframe(t, RtoZ);
            keyframesRW[i] = new Keyframe(t, 1);
            fi_i += fiStep;
            t += tStep;
        }
        AnimationCurve curveX = new AnimationCurve(keyframesX);
        AnimationCurve curveY = new AnimationCurve(keyframesY);
        AnimationCurve curveZ = new AnimationCurve(keyframesZ);
        AnimationCurve curveRX = new AnimationCurve(keyframesRX);
        AnimationCurve curveRY = new AnimationCurve(keyframesRY);
        AnimationCurve curveRZ = new AnimationCurve(keyframesRZ);
        AnimationCurve curveRW = new AnimationCurve(keyframesRW);
        var clip = new AnimationClip();
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.y", curveY);
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.z", curveZ);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.x", curveRX);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.y", curveRY);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.w", curveRW);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.z", curveRZ);
        if (stopFunctionName != null)
        {
            AnimationEvent stopEvent = new AnimationEvent();
            stopEvent.functionName = stopFunctionName;
            // The event is placed at animationTime, just after the last key at
            // animationTime·69/70.
            stopEvent.time = animationTime;
            clip.AddEvent(stopEvent);
        }
        obj.animation.AddClip(clip, clipName);
        obj.animation[clipName].layer = 1;
        if (play)
            obj.animation.Play(clipName);
    }

    /// <summary>
    /// Moves x from its current value toward the absolute target moveToX over 180 points. The
    /// height follows a·atan(b·t²), and the clip lasts |moveToX - x| seconds.
    /// </summary>
    public static void FlyArc(GameObject obj, float a, float b, float moveToX, float rotateToZ, string clipName, string stopFunctionName = null, bool play = true)
    {
        AddAnimation(obj);
        DeleteClipIfExists(obj, clipName);
        // This value is the starting z component of the rotation curve.
        float rotateStep = (obj.transform.localRotation.z - rotateToZ);
        int numberOfPoints = 180;
        Keyframe[] keyframesX = new Keyframe[numberOfPoints];
        Keyframe[] keyframesY = new Keyframe[numberOfPoints];
        Keyframe[] keyframesZ = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRX = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRY = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRZ = new Keyframe[numberOfPoints];
        Keyframe[] keyframesRW = new Keyframe[numberOfPoints];
        float inDeepPoint = 30;
        float distance = Mathf.Abs(moveToX - obj.transform.localPosition.x);
        // Unlike FlyOutParabola, moveToX here is a target position, so the step is taken from the
        // difference. Example: x = 2 and moveToX = -4 give tstep = -1/30, and key times run
        // through |t|.
        float tstep = (moveToX - obj.transform.localPosition.x) / numberOfPoints;
        float t = 0;
        float y = 0;
        float RtoZ = rotateStep;
        // The z component moves from rotateStep to 0 over the first 30 points, then holds 0.
        // Example: current z 0.2 and rotateToZ 0.5 give -0.3 as the start, -0.29 as the first key,
        // and 0 from i = 29 on.
        float RzStep = rotateStep / inDeepPoint;
        for (int i = 0; i < numberOfPoints; i++)
        {
            // atan is bounded by ±π/2, so the height rises with t² at first and then levels off
            // near a·π/2.
            y = a * Mathf.Atan(b * t * t);
            keyframesX[i] = new Keyframe(Mathf.Abs(t), obj.transform.localPosition.x + t);
            keyframesY[i] = new Keyframe(Mathf.Abs(t), obj.transform.localPosition.y + y);
            keyframesZ[i] = new Keyframe(Mathf.Abs(t), obj.transform.localPosition.z);
            if (i < inDeepPoint)
            {
                RtoZ -= RzStep;
            }
            keyframesRX[i] = new Keyframe(Mathf.Abs(t), 0);
            keyframesRY[i] = new Keyframe(Mathf.Abs(t), 0);
            keyframesRZ[i] = new Keyframe(Mathf.Abs(t), RtoZ);
            keyframesRW[i] = new Keyframe(Mathf.Abs(t), 1);
            t += tstep;
        }
        AnimationCurve curveX = new AnimationCurve(keyframesX);
        AnimationCurve curveY = new AnimationCurve(keyframesY);
        AnimationCurve curveZ = new AnimationCurve(keyframesZ);
        AnimationCurve curveRX = new AnimationCurve(keyframesRX);
        AnimationCurve curveRY = new AnimationCurve(keyframesRY);
        AnimationCurve curveRZ = new AnimationCurve(keyframesRZ);
        AnimationCurve curveRW = new AnimationCurve(keyframesRW);
        var clip = new AnimationClip();
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.x", curveX);
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.y", curveY);
        clip.SetCurve(String.Empty, typeof(Transform), "localPosition.z", curveZ);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.x", curveRX);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.y", curveRY);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.w", curveRW);
        clip.SetCurve(String.Empty, typeof(Transform), "localRotation.z", curveRZ);
        if (stopFunctionName != null)
        {
            AnimationEvent stopEvent = new AnimationEvent();
            stopEvent.functionName = stopFunctionName;
            // The event fires after one second per unit of x travelled.
            stopEvent.time = distance;
            clip.AddEvent(stopEvent);
        }
        // Unlike the other methods, this clip's layer is left at its default.
        obj.animation.AddClip(clip, clipName);
        if (play)
            obj.animation.Play(clipName);
    }

    /// <summary>
    /// Must run before any use of obj.animation, which is otherwise null on objects without an
    /// Animation component.
    /// </summary>
    private static void AddAnimation(GameObject obj)
    {
        if (obj.GetComponent<Animation>() == null)
            obj.AddComponent(typeof(Animation));
    }

    /// <summary>
    /// Removes only the named clip; the object's other clips stay.
    /// </summary>
    private static void DeleteClipIfExists(GameObject obj, string clipName)
    {
        // The indexer gives null when no state has that name, so a first call with a new clipName
        // removes nothing.
        if (obj.animation[clipName] != null)
        {
            obj.animation.RemoveClip(clipName);
        }
    }

}
