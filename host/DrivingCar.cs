/*
 * Builds, under one car prefab root, the physical car a stage drives, and wires CarScript,
 * PlayerScript and the other scripts to its parts. AddBody makes the body first, since every later
 * part hangs off it or points at it, then adds the resources, wheels, sounds, pickup trigger,
 * head, camera, wheel effects and backgrounds. Wheel is its only helper. The camera, wheel covers,
 * dust emitters and backgrounds go under the root rather than the body, so they do not move or
 * turn with it.
 */
using UnityEngine;

/// <summary>The driving part of a car prefab: its body, wheels, sounds, camera and backgrounds.</summary>
public static class DrivingCar
{
    /// <summary>Adds the driving parts under a car prefab's root (which holds CarScript and
    /// CarCustomizeNumbers), and sets CarScript's references to them. The root's origin is the
    /// body's centre; the wheels' bottoms, the car's down point, are 1 below it.</summary>
    public static void AddBody(GameObject root, int carID)
    {
        // The root must already hold CarScript; CarPrefabs adds it before calling here.
        CarScript car = root.GetComponent<CarScript>();
        GameObject body = Build.Obj("Car Body", root.transform);
        body.tag = "Player";
        car.carTransform = body.transform;
        // Placed at x 0, y -1: the wheels below sit at y -0.5 with radius 0.5, so their bottoms
        // reach the same -1.
        car.downPointOFWTransform = Build.Obj("Down Point", root.transform, 0, -1).transform;
        body.AddComponent<Rigidbody2D>().mass = 5;
        body.AddComponent<WheelJoint2D>();
        body.AddComponent<WheelJoint2D>();
        // All four sources are added before GetComponents reads them, so carAudioSources holds
        // four entries and index 3 below exists.
        for (int i = 0; i < 4; i++) body.AddComponent<AudioSource>();
        car.carAudioSources = body.GetComponents<AudioSource>();
        body.AddComponent<BoxCollider2D>().size = new Vector2(2.8f, 0.8f);
        car.bodySpriteRenderer = body.AddComponent<SpriteRenderer>();

        PlayerScript player = car.carPlayerScript = body.AddComponent<PlayerScript>();
        OnGameResourcesManagement resources = car.carOnGameResourcesManagement = body.AddComponent<OnGameResourcesManagement>();
        resources.playerScriptOnParent = player;
        // These equal level 0 of CarPrefabs' nitro and fuel tables (3 + 0.5·0 and 30 + 5·0).
        resources.nitroMax = 3;
        resources.fuelMax = 30;
        // The front wheel, at x +1.1, fills the right-hand renderers and the back wheel, at -1.1,
        // the left-hand ones.
        player.frontWheelGameObject = Wheel("Front", body, 1.1f, out car.wheelRightSpriteRenderer, out car.ringRightSpriteRenderer);
        player.backWheelGameObject = Wheel("Back", body, -1.1f, out car.wheelLeftSpriteRenderer, out car.ringLeftSpriteRenderer);
        player.frontWheelDownGameObject = Build.Obj("Front Wheel Down", body.transform, 1.1f, -1);
        player.backWheelDownGameObject = Build.Obj("Back Wheel Down", body.transform, -1.1f, -1);
        // A mask, not a layer index: bit 8 is set, giving 256.
        player.groundLayer = 1 << Layers.Ground;
        player.nitroParticleSystem = Build.Add<ParticleSystem>("Nitro Flame", body.transform);
        string sound = "Car " + carID + " ";
        player.carAccelerateSFX = Build.Clip(sound + "Accelerate");
        player.carDecelerateSFX = Build.Clip(sound + "Decelerate");
        player.carIdleLoopSFX = Build.Clip(sound + "Idle Loop", 2);
        player.carGasLoopSFX = Build.Clip(sound + "Gas Loop", 2);
        player.carDCrossfadeSFX = Build.Clip(sound + "Crossfade", 0.5f);
        // Only the fourth source gets a clip here; the other five clips are held by PlayerScript.
        car.carAudioSources[3].clip = Build.Clip(sound + "Nitro", 2);

        GameObject collector = Build.Obj("Collector", body.transform);
        // A trigger collider, so pickups are sensed without pushing the car.
        collector.AddComponent<CircleCollider2D>().radius = 1.2f;
        collector.GetComponent<CircleCollider2D>().isTrigger = true;
        collector.AddComponent<CollectableCollectorScript>();

        // The driver's head: a run ends when it meets something on a death layer.
        GameObject head = Build.Obj("Death Zone", body.transform, 0.3f, 0.7f);
        BoxCollider2D headBox = head.AddComponent<BoxCollider2D>();
        headBox.size = new Vector2(0.6f, 0.4f);
        headBox.isTrigger = true;
        DeathZoneScript death = head.AddComponent<DeathZoneScript>();
        death.playerScriptOnParent = player;
        // Death layers go by name, matching Layers' name for index 9, while hitFromDownLayer below
        // is a bit mask for the ground layer.
        death.DeathLayers = new[] { "Death" };
        // A thin box, 2.4 by 0.3, centred 0.6 below the body's centre.
        death.downBoxSize = new Vector3(2.4f, 0.3f, 0);
        death.downBoxOffsetOfCarBody = new Vector3(0, -0.6f, 0);
        death.hitFromDownLayer = 1 << Layers.Ground;

        // Beside the body, under the root that stays where it was placed.
        GameObject camera = Build.Obj("Main Camera", root.transform, 5, 2);
        FollowByPositionScript follow = camera.AddComponent<FollowByPositionScript>();
        follow.followedTransform = body.transform;
        // The same offset (5, 2) the camera is placed at above.
        follow.deltaToFollowed = new Vector2(5, 2);
        foreach (bool front in new[] { true, false })
        {
            GameObject wheel = front ? player.frontWheelGameObject : player.backWheelGameObject;
            // Covers and emitters take their x from the wheel, so they stay lined up with it if
            // Wheel's x values change.
            float x = wheel.transform.localPosition.x;
            Build.Obj((front ? "Front" : "Back") + " Wheel Cover", root.transform, x, -0.3f).AddComponent<WheelScript>().wheel = wheel;
            GameObject emitter = Build.Obj(front ? "Front Wheel Dirt" : "Back Wheel Dust", root.transform, x - 0.5f, -1);
            emitter.AddComponent<ParticleSystem>();
            WheelDustParticlesScript dust = emitter.AddComponent<WheelDustParticlesScript>();
            (dust.isFrontWheel, dust.isBackWheel, dust.isDirt, dust.isDust) = (front, !front, front, !front);
            (dust.minSpeed, dust.maxSpeed, dust.minLifeTime, dust.maxLifeTime) = (1, 6, 0.2f, 0.8f);
            dust.wheel = wheel;
            dust.downPointOfWheel = front ? player.frontWheelDownGameObject : player.backWheelDownGameObject;
        }
        foreach (var (name, parallax) in new[] { ("Far Background", 0.8f), ("Near Background", 0.4f) })
        {
            // Each layer starts 30 left of the root; its three parts sit at 0, 30 and 60 inside
            // it, so they cover -30, 0 and 30 from the root, one bPartsXDelta apart.
            GameObject layer = Build.Obj(name, root.transform, -30, 3);
            BackgroundScript scroll = layer.AddComponent<BackgroundScript>();
            scroll.cameraTransform = camera.transform;
            scroll.deltaZarib = new Vector2(parallax, parallax);
            BackgroundGenerator generator = layer.AddComponent<BackgroundGenerator>();
            generator.followedGameObject = camera;
            generator.bPartsXDelta = 30;
            generator.changeOrderInLayer = true;
            generator.backgroundParts = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                GameObject part = generator.backgroundParts[i] = Build.Obj(name + " " + (i + 1), layer.transform, 30 * i, 0);
                part.AddComponent<BackgroundPartScript>().partSpriteRenderer = part.AddComponent<SpriteRenderer>();
                Build.Obj("StartPosition", part.transform);
            }
        }
    }

    /// <summary>
    /// Makes one wheel under the body at (x, -0.5) with a 0.5 collider, so its bottom is at -1. The
    /// ring is a child of the wheel, so it moves and turns with it. Both renderers go out to
    /// CarScript's fields.
    /// </summary>
    static GameObject Wheel(string side, GameObject body, float x, out SpriteRenderer wheel, out SpriteRenderer ring)
    {
        GameObject go = Build.Obj(side + " Wheel", body.transform, x, -0.5f);
        go.AddComponent<CircleCollider2D>().radius = 0.5f;
        wheel = go.AddComponent<SpriteRenderer>();
        ring = Build.Add<SpriteRenderer>(side + " Ring", go.transform);
        return go;
    }
}
