using System;
using System.Collections.Generic;
using UnityEngine;

namespace Launcher
{
    /// <summary>
    /// The versus scenes: the join screen, the four-player side of every level and the two-player
    /// duels.
    /// </summary>
    public static partial class Scenes
    {
        public const int VersusPlayers = 4;

        static partial void AddVersus(Dictionary<string, Action> builders)
        {
            builders["VERSUS_PLAYERS"] = () => Menu<GUI_MenuVersus>();
            foreach (string duel in new[] { "2PLAYER", "2PLAYER2", "2PLAYER3", "2PLAYER4" })
                builders[duel] = Duel;
        }

        /// <summary>
        /// A duel: the plain level with a second player (NewCon playerNum 1), each on half of the
        /// screen, and TRAGUARDO as the finish: it judges the round by the players' positions, so the
        /// four-player side and the finish trigger are left out.
        /// </summary>
        static void Duel()
        {
            Level(true, level =>
            {
                UnityEngine.Object.DestroyImmediate(level.Root.transform.Find("MULTIPLAYER").gameObject);
                level.Finish.collider.enabled = false;

                LevelParts second = new LevelParts { Root = level.Root, Spawn = level.Spawn };
                Player(second);
                second.Player.name = "PLAYER2";
                second.PlayerNewCon.playerNum = 1;
                second.CameraBN.name = "CAMERABNP2";
                second.CameraBN.tag = "Untagged";
                second.CameraColori.name = "CAMERACOLORI2";
                second.Hands.gameObject.SetActive(false);
                level.Trail.gameObject.SetActive(true);
                second.Trail.gameObject.SetActive(true);
                level.CameraBN.rect = level.CameraColori.rect = new Rect(0, 0, 0.5f, 1);
                second.CameraBN.rect = second.CameraColori.rect = new Rect(0.5f, 0, 0.5f, 1);

                level.Boom.players = new[] { level.PlayerController, second.PlayerController };
                shaderDisable shader = level.Root.transform.Find("LIGHT").GetComponent<shaderDisable>();
                shader.hands = new[] { level.Hands };
                shader.playersController = level.Boom.players;
                shader.camerasBN = new[] { level.CameraBN.transform, second.CameraBN.transform };
                shader.camerasColor = new[] { level.CameraColori.transform, second.CameraColori.transform };

                TRAGUARDO referee = Obj("TRAGUARDO", level.Root.transform, Vector3.zero).AddComponent<TRAGUARDO>();
                referee.mySkin = Skin;
                referee.p1 = level.Player;
                referee.p2 = second.Player;
                referee.t1 = level.Trail.GetComponent<TrailRenderer>();
                referee.t2 = second.Trail.GetComponent<TrailRenderer>();
                referee.finale = (int)FinishZ;
            });
        }

        /// <summary>
        /// MultiplayerManager on an object of its own under the level, with the level's player as the
        /// first of four (NewCon playerNum 0..3). Players two to four are children of that object, so
        /// they go with it when its Start switches it off in single player; the manager is made
        /// before them, so that Start comes first and theirs never run then.
        /// </summary>
        static partial void AddMultiplayerSide(LevelParts level)
        {
            GameObject go = Obj("MULTIPLAYER", level.Root.transform, Vector3.zero);
            MultiplayerManager manager = go.AddComponent<MultiplayerManager>();
            Fill(manager);
            manager.lockedText = Color.gray;
            manager.colors = new[] { Color.cyan, Color.magenta, Color.yellow, Color.green };
            manager.colorsTexture = Textures("colorsTexture", VersusPlayers);

            Transform[] players = new Transform[VersusPlayers];
            CharacterController[] controllers = new CharacterController[VersusPlayers];
            Camera[] cameraBN = new Camera[VersusPlayers];
            Camera[] cameraColori = new Camera[VersusPlayers];
            TrailRenderer[] trails = new TrailRenderer[VersusPlayers];
            Transform[] hands = new Transform[VersusPlayers];
            players[0] = level.Player;
            controllers[0] = level.PlayerController;
            cameraBN[0] = level.CameraBN;
            cameraColori[0] = level.CameraColori;
            trails[0] = level.Trail.GetComponent<TrailRenderer>();
            hands[0] = level.Hands;
            for (int i = 1; i < VersusPlayers; i++)
            {
                // The same player as the first, built under the manager's object at the same start.
                LevelParts other = new LevelParts { Root = go, Spawn = level.Spawn };
                Player(other);
                other.Player.name = "PLAYER" + (i + 1);
                other.PlayerNewCon.playerNum = i;
                other.CameraBN.name = "CAMERABNP" + (i + 1);
                other.CameraBN.tag = "Untagged";
                other.CameraColori.name = "CAMERACOLORI" + (i + 1);
                // Only the first player has hands; the others show their trail all along.
                other.Hands.gameObject.SetActive(false);
                other.Trail.gameObject.SetActive(true);
                players[i] = other.Player;
                controllers[i] = other.PlayerController;
                cameraBN[i] = other.CameraBN;
                cameraColori[i] = other.CameraColori;
                trails[i] = other.Trail.GetComponent<TrailRenderer>();
                hands[i] = other.Hands;
            }
            manager.players = players;
            manager.cameraBN = cameraBN;
            manager.cameraColori = cameraColori;
            manager.trailRenderer = trails;
            manager.playerOneHands = level.Hands;
            manager.playerOneTrail = level.Trail;
            manager.valoriHud = level.ValoriHud;
            manager.bonuses = level.Bonuses;

            level.Finish.multiManager = manager;
            level.Boom.players = controllers;
            shaderDisable shader = level.Root.transform.Find("LIGHT").GetComponent<shaderDisable>();
            shader.hands = hands;
            shader.playersController = controllers;
            shader.camerasBN = Array.ConvertAll(cameraBN, c => c.transform);
            shader.camerasColor = Array.ConvertAll(cameraColori, c => c.transform);
        }
    }
}
