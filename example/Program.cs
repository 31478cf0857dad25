// The start: does the Unity player's part. Builds the scenes the scripts load by name,
// runs the frames from typed commands and prints what changed on the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set by Play before any scene is built, since the scene builders and Show both write to it.
    /// </summary>
    static TextWriter output;
    /// <summary>
    /// The state Show printed last, by key. Show prints only keys whose value differs from this,
    /// and Scene empties it so that a new scene is reported from scratch.
    /// </summary>
    static Dictionary<string, string> shown = new();

    public static void Main() => Play(Console.In, Console.Out);

    public static void Play(TextReader input, TextWriter writer)
    {
        output = writer;
        bool quit = false;
        // Quit only raises this event. The flag then stops the loop before another line is read,
        // so commands after a quit never run.
        Application.quitting += () => quit = true;
        Scene("menu", Menu);
        Scene("intro", Intro);
        Scene("dead", Dead);
        // LoadScene only records the name. The scene is built at the end of the next Frame, and
        // Show then prints its starting state.
        SceneManager.LoadScene("menu");
        Engine.Frame();
        Show();
        // Show is the loop's step, so it runs after every command, including the last one before
        // input ends.
        for (string line; !quit && (line = input.ReadLine()) != null; Show())
        {
            var word = line.Split(' ');
            // Invariant culture keeps the dot as the decimal mark whatever the machine's locale.
            float Number(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
            // Runs frames of Time.deltaTime (0.02 s) until the sum reaches the number, so wait 1
            // runs about 50 frames. Float rounding in the sum may add one frame.
            if (word[0] == "wait")
                for (float t = 0; t < Number(1); t += Time.deltaTime) Engine.Frame();
            else
            {
                // Only a shown object can be clicked. A hidden button, or one under a hidden
                // parent, is skipped, and the command then just runs a frame.
                if (word[0] == "click")
                    Engine.scene.FirstOrDefault(o => o.name == word[1] && o.activeInHierarchy)?.GetComponent<Button>()?.onClick.Invoke();
                if (word[0] == "mouse")
                {
                    // Frame clears mouseDown at its end, so each mouse command is a click lasting
                    // exactly one frame.
                    Input.mouseDown = true;
                    Input.mousePosition = new Vector3(Number(1), Number(2), 0);
                }
                if (word[0] == "look")
                {
                    // The axes are also cleared at the end of the frame, so a look turns for one
                    // frame only.
                    Input.axes["Mouse X"] = Number(1);
                    Input.axes["Mouse Y"] = Number(2);
                }
                // Any other word, unknown ones included, still runs one frame.
                Engine.Frame();
            }
        }
    }

    /// <summary>
    /// Wraps a builder so that loading prints the scene's name and resets the printed state before
    /// the objects are made.
    /// </summary>
    static void Scene(string name, Action build) => SceneManager.builders[name] = () =>
    {
        output.WriteLine("scene: " + name);
        shown.Clear();
        build();
    };

    static void Menu()
    {
        var menu = Add<start>("menu");
        menu.begin = Add<Button>("begin");
        menu.exit = Add<Button>("exit");
    }

    static void Intro()
    {
        Add<DialogueTrigger>("trigger").dialogue = new Dialogue { sentences = new[] { "-Good evening, dear.", "-Dinner is ready.", "-Well, don't let your food spoil.", "-You look tired.", "..." } };
        var dialogue = Add<DialogueManager>("dialogue");
        // The line text is a child of the panels, so hiding the panels hides it too, in
        // activeInHierarchy and in what Show prints.
        dialogue.panels = Add<Image>("panels").gameObject;
        dialogue.nameText = Add<Text>("line", dialogue.panels.transform);
        dialogue.character = Add<Animator>("character");
        dialogue.pantallaNegra = Add<Animator>("screen");
        dialogue.siguientepregunta = Add<AudioSource>("next");
    }

    static void Dead()
    {
        var manager = Add<Manager>("manager");
        // The camera is a child of the body, so its world position, and with it the start of
        // Raycast's ray, is the body's position plus its own.
        var body = new GameObject("body");
        manager.camara = Add<Camera>("camera", body.transform);
        manager.camara.gameObject.AddComponent<EliminarCorazon>();
        var look = manager.camara.gameObject.AddComponent<cameraMove>();
        // Each name must match a private instance field of the script exactly. An unknown name
        // makes GetField return null and the SetValue call throw.
        Set(look, "mouseXInputName", "Mouse X");
        Set(look, "mouseYInputName", "Mouse Y");
        Set(look, "mouseSensitivity", 100f);
        Set(look, "playerBody", body.transform);
        // The heart is only an original. Its tag and Collider carry over to any copy Instantiate
        // makes of it, it sits 2 units ahead on z, and taking it out of the scene keeps it from
        // being counted, printed or hit.
        manager.corazon = new GameObject("heart") { tag = "CorazonEnemy" };
        manager.corazon.AddComponent<Collider>();
        manager.corazon.transform.localPosition = new Vector3(0, 0, 2);
        Engine.scene.Remove(manager.corazon);
        manager.canvas = Add<Canvas>("canvas");
        manager.factext = Add<Text>("fact", manager.canvas);
        manager.panelDialog = Add<Image>("panel", manager.canvas);
        manager.yesButton = Add<Button>("yes", manager.canvas);
        manager.noButton = Add<Button>("no", manager.canvas);
        // The countdown's text and animator share one object, so Show prints both under the name
        // countdown.
        manager.txtcontador = Add<Text>("countdown");
        manager.textcontador = manager.txtcontador.gameObject.AddComponent<Animator>();
        manager.filtro = Add<Animator>("filter");
        manager.Liar = Add<Image>("liar");
        // Liar starts hidden. The end canvas below also starts hidden, so kill and forgive cannot
        // be clicked until it is shown.
        manager.Liar.gameObject.SetActive(false);
        manager.end = Add<Canvas>("end");
        manager.killButton = Add<Button>("kill", manager.end);
        manager.forgiveButton = Add<Button>("forgive", manager.end);
        manager.end.gameObject.SetActive(false);
        manager.siguientepregunta = Add<AudioSource>("next");
        manager.girlTrigger = Add<AudioSource>("girl");
        manager.sangresonido = Add<AudioSource>("bloodsound");
        manager.musicaEnd = Add<AudioSource>("music");
        manager.blood = Add<ParticleSystem>("blood");
        manager.character = Add<Animator>("character");
        // The facts, and which are true (1).
        var facts = new[]
        {
            "You are awake.", "You know where you are.", "You remember my name.", "You came home late last night.",
            "You were sober.", "You locked the door.", "You heard me scream.", "You called for help.", "You love this family.",
            "You have lied to me before.", "You are sorry.", "You would do it again.", "You deserve to live.", "..."
        };
        // Each fact takes its truth from the character at its own index, so the string must have
        // exactly as many characters as there are facts, fourteen, or indexing throws.
        manager.questions = facts.Select((fact, i) => new Question { fact = fact, esverdad = "10010110111001"[i] == '1' }).ToArray();
    }

    /// <summary>
    /// Makes a named object holding one component of type T, under the given parent or at the root
    /// when parent is null, and returns that component.
    /// </summary>
    static T Add<T>(string name, Component parent = null) where T : Component, new()
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o.AddComponent<T>();
    }

    // As Unity's loader sets a private [SerializeField] field.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Show()
    {
        // Hearts are reported only as a count of the shown objects carrying the tag.
        var now = new Dictionary<string, string> { ["hearts"] = GameObject.FindGameObjectsWithTag("CorazonEnemy").Length + "" };
        // Tagged objects are left out, so the heart copies add no lines of their own.
        foreach (var o in Engine.scene.Where(o => o.tag != "CorazonEnemy"))
        {
            var angles = o.transform.eulerAngles;
            now[o.name] = o.activeInHierarchy ? "shown" : "hidden";
            // Angles print with at most one decimal, as in 350 or 12.5.
            now[o.name + " rotation"] = $"{angles.x:0.#} {angles.y:0.#}";
            if (o.GetComponent<Text>() is Text text) now[o.name + " text"] = text.text;
            if (o.GetComponent<AudioSource>() is AudioSource sound) now[o.name + " plays"] = sound.plays + "";
            if (o.GetComponent<ParticleSystem>() is ParticleSystem particles) now[o.name + " emitting"] = particles.isEmitting + "";
            foreach (var p in o.GetComponent<Animator>()?.parameters ?? new()) now[o.name + " " + p.Key] = p.Value + "";
        }
        foreach (var (key, value) in now)
            if (shown.TryGetValue(key, out var was) ? was != value : !new[] { "shown", "", "0", "0 0" }.Contains(value))
                output.WriteLine(key + ": " + value);
        // The whole snapshot replaces the old one, so a key that disappears prints nothing and
        // counts as new again if it returns.
        shown = now;
    }
}
