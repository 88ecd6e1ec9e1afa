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

        /// <summary>
        /// The body meets the terrain piece under it; the contact is made in the next fixed step.
        /// </summary>
        private static void Land(Vector2 velocity, Vector2 normal)
        {
            Rigidbody2D player = Player;
            float x = player.position.x;
            Terrain under = Object.FindObjectsOfType<Terrain>().FirstOrDefault(t => t.GetLeft() <= x && x < t.GetRight());
            if (under == null) throw new ArgumentException("There is no ground under the player.");
            normal.Normalize();
            player.velocity = velocity;
            player.MeetGround(under.GetComponent<Collider2D>(), normal);
            RunUntilContacts(player);
        }

        private static void TakeOff(Vector2 velocity)
        {
            Rigidbody2D player = Player;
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
        /// What is on screen: texts that are not faded out, sliders, and the labels drawn this frame.
        /// </summary>
        private static void Look()
        {
            foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled && t.text.Length > 0 && t.color.a > 0 && OnScreen(t)))
            {
                Say(text.name + ": " + text.text.Replace("\n", " / "));
            }
            foreach (Slider slider in Object.FindObjectsOfType<Slider>().Where(OnScreen))
            {
                Say(slider.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            foreach (string label in GUI.Labels) Say(label);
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
