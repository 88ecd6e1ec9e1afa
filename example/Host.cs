using System;
using System.Globalization;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Terrain = Gameplay.Terrain;

namespace Example
{
    /// <summary>
    /// Hands the game what a phone and the physics engine would, one command a line: touches,
    /// time, ground contacts, triggers, button presses, swipes and taps, and reads the screen.
    /// </summary>
    public class Host
    {
        private const string Help = "Commands: touch [gui], release, wait SECONDS, land VX VY NX NY, takeoff VX VY, trigger NAME, click NAME, drag NAME DX, tap NAME X Y, look, quit";

        /// <summary>
        /// The longest a landing waits for the ball to come down: 30 s of frames.
        /// </summary>
        private const int MaxFallFrames = 1800;

        // The body that last left the ground, and the height it left from: the ground is there.
        private Rigidbody2D _leftBody;
        private float _leftAtY;

        public void Start(string sceneName)
        {
            Scenes.Register();
            Engine.StartScene(sceneName);
            // The first frame is on screen before the player can touch it.
            Engine.Frame();
        }

        /// <summary>
        /// Runs one command; false once the player quits.
        /// </summary>
        public bool Execute(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            try
            {
                switch (words[0] + "/" + (words.Length - 1))
                {
                    case "touch/0": LeanTouch.PutDown(false); break;
                    case "touch/1" when words[1] == "gui": LeanTouch.PutDown(true); break;
                    case "release/0": LeanTouch.LiftAll(); break;
                    case "wait/1": Wait(Number(words[1])); break;
                    case "land/4": Land(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4]))); break;
                    case "takeoff/2": TakeOff(new Vector2(Number(words[1]), Number(words[2]))); break;
                    case "trigger/1": Trigger(words[1]); break;
                    case "click/1": Click(words[1]); break;
                    case "drag/2": Drag(words[1], Number(words[2])); break;
                    case "tap/3": Tap(words[1], new Vector2(Number(words[2]), Number(words[3]))); break;
                    case "look/0": Look(); break;
                    case "quit/0": return false;
                    default: Say("Unknown command: " + line.Trim() + ". " + Help); break;
                }
            }
            catch (FormatException)
            {
                Say("Not a number in: " + line.Trim());
            }
            catch (ArgumentException e)
            {
                Say(e.Message);
            }
            catch (Exception e)
            {
                // As Unity's event system does, a script's exception is logged and play goes on.
                Debug.LogException(e);
            }
            return true;
        }

        private static void Say(string text) { Console.Out.WriteLine(text); }

        private static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

        private static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Engine.FrameDuration); i++) Engine.Frame();
        }

        /// <summary>
        /// Only what is on screen can be pressed or swiped.
        /// </summary>
        private static GameObject Find(string name)
        {
            GameObject found = Object.FindObjectsOfType<Transform>().Where(t => t.name == name && OnScreen(t)).Select(t => t.gameObject).FirstOrDefault();
            if (found == null) throw new ArgumentException("Nothing named " + name + " on screen.");
            return found;
        }

        private static Rigidbody2D Player { get { return Object.FindObjectOfType<Gameplay.Player.PlayerController>().GetComponent<Rigidbody2D>(); } }

        private static Terrain Under(Rigidbody2D player)
        {
            float x = player.position.x;
            return Object.FindObjectsOfType<Terrain>().FirstOrDefault(t => t.GetLeft() <= x && x < t.GetRight());
        }

        /// <summary>
        /// Time runs until the body is down at the height where it last left the ground, or it is
        /// set back there; then it meets the terrain piece under it, the contact made in the next
        /// fixed step.
        /// </summary>
        private void Land(Vector2 velocity, Vector2 normal)
        {
            Rigidbody2D player = Player;
            float ground = player == _leftBody ? _leftAtY : player.position.y;
            for (int i = 0; i < MaxFallFrames && player.simulated && player.position.y > ground; i++) Engine.Frame();
            Vector3 p = player.transform.position;
            player.transform.position = new Vector3(p.x, ground, p.z);
            Terrain under = Under(player);
            if (under == null) throw new ArgumentException("There is no ground under the player.");
            normal.Normalize();
            player.velocity = velocity;
            player.MeetGround(under.GetComponent<Collider2D>(), normal);
            RunUntilContacts(player);
        }

        private void TakeOff(Vector2 velocity)
        {
            Rigidbody2D player = Player;
            _leftBody = player;
            _leftAtY = player.position.y;
            player.velocity = velocity;
            player.LeaveGround();
            RunUntilContacts(player);
        }

        private static void RunUntilContacts(Rigidbody2D player)
        {
            for (int i = 0; i < 3 && player.ContactsPending; i++) Engine.Frame();
            if (player.ContactsPending) Say("The player's body is not simulated now; the contact waits.");
        }

        /// <summary>
        /// The player's body enters the named trigger nearest to it; both get the message.
        /// </summary>
        private static void Trigger(string name)
        {
            GameObject player = Player.gameObject;
            Collider2D trigger = Object.FindObjectsOfType<Collider2D>()
                .Where(c => c.isTrigger && c.name == name)
                .OrderBy(c => Math.Abs(c.transform.position.x - player.transform.position.x))
                .FirstOrDefault();
            if (trigger == null) throw new ArgumentException("No trigger named " + name + " on screen.");
            trigger.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
            player.SendMessage("OnTriggerEnter2D", trigger);
        }

        /// <summary>
        /// A press reaches a button only while it is interactable and its image takes touches.
        /// </summary>
        private static void Click(string name)
        {
            Button button = Find(name).GetComponent<Button>();
            if (button == null) throw new ArgumentException(name + " is not a button.");
            Image image = button.GetComponent<Image>();
            if (!button.interactable || (image != null && !image.raycastTarget))
            {
                Say(name + " does not respond.");
                return;
            }
            button.onClick.Invoke();
        }

        private static void Drag(string name, float dx)
        {
            GameObject list = Find(name);
            ScrollRect scroll = list.GetComponent<ScrollRect>();
            if (scroll == null) throw new ArgumentException(name + " can't be swiped.");
            PointerEventData data = new PointerEventData();
            foreach (IBeginDragHandler handler in list.GetComponents<IBeginDragHandler>()) handler.OnBeginDrag(data);
            scroll.content.localPosition += new Vector3(dx, 0, 0);
            foreach (IEndDragHandler handler in list.GetComponents<IEndDragHandler>()) handler.OnEndDrag(data);
        }

        /// <summary>
        /// Presses at a screen point, holds for a frame, and releases there.
        /// </summary>
        private static void Tap(string name, Vector2 position)
        {
            GameObject target = Find(name);
            PointerEventData data = new PointerEventData { position = position };
            foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
            Engine.Frame();
            foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
        }

        /// <summary>
        /// What is on screen: texts that are not faded out, sliders, the ball, the camera, the skins
        /// drawn, the badges, and the labels drawn this frame.
        /// </summary>
        private static void Look()
        {
            foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text.Length > 0 && t.color.a > 0 && Visible(t)))
            {
                Say(text.name + ": " + text.text.Replace("\n", " / "));
            }
            foreach (Slider slider in Object.FindObjectsOfType<Slider>().Where(Visible))
            {
                Say(slider.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            Rigidbody2D player = Player;
            string ball = Variant("PlayerSkin");
            Say("Ball: x " + Decimal(player.position.x) + ", y " + Decimal(player.position.y) + ", speed " + Decimal(player.velocity.x) + " " + Decimal(player.velocity.y) + ", skin " + ball);
            Camera camera = Camera.main;
            Matrix4x4 projection = camera.projectionMatrix;
            string mirrored = (projection.m00 < 0 ? "X" : "") + (projection.m11 < 0 ? "Y" : "");
            Say("Camera: x " + Decimal(camera.transform.position.x) + ", y " + Decimal(camera.transform.position.y) + ", size " + Decimal(camera.orthographicSize) + (mirrored.Length > 0 ? " mirrored " + mirrored : ""));
            Terrain under = Under(player);
            string ground = under == null ? "none" : under.GetComponent<MeshRenderer>().material.name.Substring("Ground".Length);
            Say("Skins: ball " + ball + ", ground " + ground + ", setting " + Variant("SettingSkin"));
            string[] badges = Object.FindObjectsOfType<UI.Skins.SkinBadge>().Cast<Component>().Concat(Object.FindObjectsOfType<UI.Challenges.ChallengesBadge>()).Where(Visible).Select(b => b.name).ToArray();
            Say("Badges: " + (badges.Length > 0 ? string.Join(", ", badges) : "none"));
            foreach (string label in GUI.Labels) Say(label);
        }

        private static string Decimal(float value) { return value.ToString("0.0", CultureInfo.InvariantCulture); }

        /// <summary>
        /// The skin of the variant drawn among those named prefix + skin.
        /// </summary>
        private static string Variant(string prefix)
        {
            return Object.FindObjectsOfType<Gameplay.SkinRenderer>().Select(r => r.name).Where(n => n.StartsWith(prefix)).Select(n => n.Substring(prefix.Length)).FirstOrDefault() ?? "none";
        }

        /// <summary>
        /// On screen, and not under a canvas group faded to nothing, as Unity would draw it.
        /// </summary>
        private static bool Visible(Component component)
        {
            for (Transform t = component.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.alpha <= 0) return false;
            }
            return OnScreen(component);
        }

        private static bool OnScreen(Component component)
        {
            Vector3 p = component.transform.position;
            Camera camera = Camera.main;
            Vector3 min = camera.ViewportToWorldPoint(Vector2.zero);
            Vector3 max = camera.ViewportToWorldPoint(Vector2.one);
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }
    }
}
