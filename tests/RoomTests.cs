/*
 * Tests room behaviour through a scripted host: scenes are registered with Host.AddScene, loaded
 * through SceneManager and advanced with Host.Frame. The PlayerPrefs key "Door" carries the target
 * door name from a door touch into the next room, which reads it to place the protagonist and then
 * clears it. The tests cover door travel, where each room spawns things, and the clamped camera in
 * Circle.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoomTests : GameTest
{
    [Fact]
    public void ADoorTakesOnlyTheProtagonistToTheConnectedRoomUntilTheDoorsAreSolid()
    {
        Host.AddScene("Room1", Prefabs.RoomScene(typeof(Room1)));
        var quest = Spawn(new FirstQuest()).GetComponent<QuestHolder>();
        GameObject Door()
        {
            // The door is a trigger, so the protagonist and sword pass into it and Host.Touch and
            // Host.Part stand for trigger contact.
            var door = Solid("Door", "Door");
            door.GetComponent<BoxCollider2D>().isTrigger = true;
            door.AddComponent<DoorBehaviour>().connectedRoom = "Room1";
            door.GetComponent<DoorBehaviour>().connectedDoor = "TopDoor";
            return door;
        }
        var first = Door();
        var sword = Sword();
        Host.Touch(sword, first);
        Host.Part(sword, first);
        Host.Frame();
        // Unity's overloaded bool turns false for a destroyed object, so this checks that the
        // sword was removed while the scene stayed at build index 0.
        Assert.False(sword);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        Host.Touch(Protagonist, first);
        // The key is written as soon as the protagonist touches the door, but the scene only
        // changes after the next frame.
        Assert.Equal("TopDoor", PlayerPrefs.GetString("Door"));
        Host.Frame();
        Assert.Equal("Room1", SceneManager.GetActiveScene().name);

        var second = Door();
        // After three finished objectives, touching a door no longer moves the protagonist, so the
        // key stays cleared and the scene stays Room1.
        for (int i = 0; i < 3; i++)
            quest.finishedObjective();
        Host.Touch(Protagonist, second);
        Host.Frame();
        Assert.Equal("", PlayerPrefs.GetString("Door"));
        Assert.Equal("Room1", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(typeof(Room1), "", -0.5f, -8.5f)]
    [InlineData(typeof(Room2), "", -11, -3.5f)]
    [InlineData(typeof(Room3), "BottomDoor", 0, -8.5f)]
    [InlineData(typeof(Room4), "HiddenLeftDoor", -4, -8)]
    [InlineData(typeof(Room5), "HiddenDoor", -3, -7)]
    [InlineData(typeof(Room6), "Door", 0, 8.5f)]
    [InlineData(typeof(Room7), "TopLeftDoor", -10.5f, 7.5f)]
    [InlineData(typeof(HiddenRoom1), "RightDoor", 3, -1)]
    [InlineData(typeof(HiddenRoom2), "LeftDoor", -6, 4)]
    [InlineData(typeof(KeyRoom), "RightDoor", 0, 8.5f)]
    [InlineData(typeof(Circle), "BottomDoor", 0, -28.5f)]
    public void EachRoomMakesThePlayerAndPlacesTheProtagonistByTheDoor(Type room, string door, float x, float y)
    {
        Host.AddScene(room.Name, Prefabs.RoomScene(room));
        PlayerPrefs.SetString("Door", door);
        SceneManager.LoadScene(room.Name);
        Host.Frame();
        // Exact float equality, so the spawn coordinates must match exactly.
        Assert.Equal((x, y), (Protagonist.transform.position.x, Protagonist.transform.position.y));
        Assert.Equal("", PlayerPrefs.GetString("Door"));
        Assert.Same(GameObject.Find("Main Camera").GetComponent<Camera>(), Protagonist.transform.Find("Aim").GetComponent<TakeAim>().cam);
        var player = GameObject.Find("Player");
        // Only Room7 puts the Player object at y -5; every other room keeps it at 0.
        Assert.Equal(room == typeof(Room7) ? -5 : 0, player.transform.position.y);
        if (room == typeof(KeyRoom))
            Assert.Equal("Find the key to escape the Dungeon", player.GetComponent<QuestHolder>().activeQuest.getObjective());
    }

    [Fact]
    public void TheCircleCameraFollowsTheProtagonistBetweenMinus20And0()
    {
        Host.AddScene("Circle", () =>
        {
            Prefabs.RoomScene(typeof(Circle))();
            // The camera starts at y -7, and two frames later it must sit at 0, because the
            // protagonist spawns at 8.5, above the top bound.
            GameObject.Find("Main Camera").transform.position = new Vector3(0, -7, -10);
            GameObject.Find("Main Camera").AddComponent<CircleCameraMovement>();
        });
        PlayerPrefs.SetString("Door", "TopDoor");
        SceneManager.LoadScene("Circle");
        Frames(2);
        var camera = GameObject.Find("Main Camera").transform;
        Assert.Equal(new Vector3(0, 0, -10).ToString(), camera.position.ToString());
        Assert.Equal(new Vector3(0, 8.5f, -1).ToString(), Protagonist.transform.position.ToString());
        void WalkTo(float y)
        {
            Protagonist.transform.position = new Vector3(0, y, -1);
            Host.Frame();
            // The camera must stay within 0.3 of y clamped to [-20, 0]: for y 8.5 that is 0, for
            // -10 it is -10, and for -25 it is -20.
            Assert.Equal(Math.Clamp(y, -20f, 0f), camera.position.y, 0.3f);
        }
        // The walk goes down past the -20 floor and back up past the 0 ceiling in steps of 0.25,
        // so both bounds are checked in both directions.
        for (float y = 8.5f; y > -25; y -= 0.25f)
            WalkTo(y);
        for (float y = -25; y < 8.5f; y += 0.25f)
            WalkTo(y);
    }
}
