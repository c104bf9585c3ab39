using System;
using System.Collections.Generic;
using System.IO;
using NorvaBex.GameClient;
using PlatformSDK;
using UnityEngine;
using UnityEngine.UI;

namespace NorvaBex.Player
{
    /// <summary>
    /// The game's start on the engine stand-in: builds the start scene and runs frames in real
    /// time until Application.Quit or the frame limit; the log goes to the console.
    /// Options (defaults in brackets):
    ///   --env ONLINE|CHECK|LAN|WAN        publish environment [LAN, the http resource URL]
    ///   --source EditorAssets|UpdateAssetBundle   asset source [EditorAssets]
    ///   --frames N                         frame limit, 30 frames a second [300]
    ///   --escape-at N                      press Escape at frame N [never]
    ///   --lua-patch FILE                   copy FILE to the persistent folder's lua_patch first
    ///   --persistent DIR                   persistent data folder [./PersistentData]
    ///   --version X.Y.Z                    the app's version [engine default]
    ///   --click N:PATH                     click the button at object path PATH once it is
    ///                                      shown, at frame N or later
    ///   --meta KEY=VALUE                   a package meta-data entry of the channel SDK
    ///                                      (e.g. GAME_CDN_URL=lan picks the "lan" CDN)
    ///   --build-bundles VERSION            instead of starting, build the resource server's
    ///                                      hot-update files for VERSION from Assets/ into
    ///                                      stubs/GameServer/www/download/android (BundleBuilder)
    /// Run it from the repository root (Assets/ is read from the working directory).
    /// </summary>
    public static class Launcher
    {
        public const string AlertDialogPath = "CanvasTopRoot/TopUIRoot/AlertRoot/AlertDialog";

        public static int Main(string[] args)
        {
            PublishEnv env = PublishEnv.LAN;
            AssetSourceType source = AssetSourceType.EditorAssets;
            int frames = 300;
            int escapeAt = -1;
            string luaPatch = null;
            var clicks = new List<KeyValuePair<int, string>>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--env": env = (PublishEnv)Enum.Parse(typeof(PublishEnv), value, true); break;
                    case "--source": source = (AssetSourceType)Enum.Parse(typeof(AssetSourceType), value, true); break;
                    case "--frames": frames = int.Parse(value); break;
                    case "--escape-at": escapeAt = int.Parse(value); break;
                    case "--lua-patch": luaPatch = value; break;
                    case "--persistent": Application.persistentDataPath = value; break;
                    case "--version": Application.version = value; break;
                    case "--click":
                        int colon = value.IndexOf(':');
                        clicks.Add(new KeyValuePair<int, string>(int.Parse(value.Substring(0, colon)), value.Substring(colon + 1)));
                        break;
                    case "--build-bundles":
                        BundleBuilder.Write("stubs/GameServer/www/download/android", value,
                            BundleBuilder.FromAssets(Directory.GetCurrentDirectory()));
                        return 0;
                    case "--meta":
                        int eq = value.IndexOf('=');
                        ChannelSDK.Meta[value.Substring(0, eq)] = value.Substring(eq + 1);
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }

            if (luaPatch != null)
            {
                // The folder App's asset config uses for downloaded data ("AB").
                string dir = Application.persistentDataPath + "/AB/";
                Directory.CreateDirectory(dir);
                File.Copy(luaPatch, dir + "lua_patch", true);
            }

            Debug.Log(string.Format("Player: env {0}, source {1}, {2} frames", env, source, frames));
            StartSceneSetup.Build(env, source);
            EngineLoop.RealTime = true;
            GameObject shownDialog = null;
            Text loadingText = GameObject.Find("CommonLoadingPanel/Text").GetComponent<Text>();
            string shownLoading = loadingText.text;
            for (int frame = 0; frame < frames && !EngineLoop.QuitRequested; frame++)
            {
                if (frame == escapeAt)
                {
                    EngineLoop.PressKey(KeyCode.Escape);
                }
                EngineLoop.Tick();
                if (frame == escapeAt)
                {
                    EngineLoop.ReleaseKey(KeyCode.Escape);
                }
                // An alert dialog that opens is shown in the log.
                GameObject dialog = GameObject.Find(AlertDialogPath);
                if (dialog != shownDialog && dialog != null)
                {
                    Debug.Log("Player: alert dialog: " + dialog.transform.Find("Bg/InfoText").GetComponent<Text>().text);
                }
                shownDialog = dialog;
                // So are the loading panel's messages.
                if (loadingText.text != shownLoading)
                {
                    shownLoading = loadingText.text;
                    Debug.Log("Player: loading panel: " + shownLoading);
                }
                foreach (var click in clicks.ToArray())
                {
                    GameObject button = frame >= click.Key ? GameObject.Find(click.Value) : null;
                    if (button != null)
                    {
                        Debug.Log("Player: click " + click.Value);
                        clicks.Remove(click);
                        button.GetComponent<Button>().onClick.Invoke();
                    }
                }
                System.Threading.Thread.Sleep((int)(EngineLoop.FrameTime * 1000));
            }
            Debug.Log("Player: stopped after " + Time.frameCount + " frames");
            return 0;
        }
    }
}
