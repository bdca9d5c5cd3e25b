// The host's part of the start: builds and loads the scene, runs frames at 1/60 s and carries out
// typed commands, one a line. Everything the stand-ins show (ads, dialogs, share text, URLs,
// purchases, warnings, exceptions) and each view change goes to the same writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	public class Runner
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		readonly SceneBuilder scene = new SceneBuilder();
		string shownView;
		bool quit;

		public Runner(TextWriter output)
		{
			Host.Out = output;
			UnityEngine.Random.InitState(1);    // the same typed input plays the same game
			scene.Build();
			NotificationCenter.defaultCenter.addListener(OnViewChanged, NotificationTypes.onviewchanged);
			Host.LoadScene();
			Host.Step();    // the first frame: Start methods, the first view
		}

		void OnViewChanged(Notification note)
		{
			string name = ViewManager.CurrentView != null ? ViewManager.CurrentView.viewName.ToString() : "none";
			if (name == shownView) return;
			shownView = name;
			Host.Print("view: " + name);
		}

		/// <summary>Runs one command; false once the program should stop (quit, or Application.Quit).</summary>
		public bool Execute(string line)
		{
			if (quit || Host.QuitRequested) return false;
			string[] words = (line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) return true;
			try
			{
				if (!Run(words[0].ToLowerInvariant(), words.Skip(1).ToArray()))
					Host.Print("unknown command: " + line.Trim());
			}
			catch (FormatException)
			{
				Host.Print("bad command: " + line.Trim());
			}
			return !quit && !Host.QuitRequested;
		}

		bool Run(string command, string[] args)
		{
			switch (command)
			{
				case "wait": Host.Run(Number(args, 0)); break;
				case "touch": Host.Touch(Number(args, 0), SceneBuilder.ScreenHeight / 2f); break;
				case "release": Host.Release(); break;
				case "tap": Host.Tap(Number(args, 0), Number(args, 1)); Frames(2); break;
				case "key":
					if (args.Length < 1 || !Enum.TryParse(args[0], true, out KeyCode key)) throw new FormatException();
					Host.PressKey(key);
					Frames(2);
					break;
				case "click": Click(Word(args)); Frames(1); break;
				case "drag":
					float dx = Number(args, 0);
					if (scene.shopScroll.gameObject.activeInHierarchy) scene.shopScroll.Drag(dx);
					Frames(2);
					break;
				case "answer":
					string a = Word(args).ToLowerInvariant();
					if (a != "yes" && a != "no") throw new FormatException();
					if (!AlleTro.Dialog.Answer(a == "yes")) Host.Print("no dialog is open");
					Frames(1);
					break;
				case "show": Host.Out.Write(Show()); break;
				case "quit": quit = true; break;
				default: return false;
			}
			return true;
		}

		static float Number(string[] args, int i)
		{
			if (args.Length <= i) throw new FormatException();
			return float.Parse(args[i], NumberStyles.Float, Inv);
		}

		static string Word(string[] args)
		{
			if (args.Length < 1) throw new FormatException();
			return args[0];
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !Host.QuitRequested; i++) Host.Step();
		}

		/// <summary>Sends NGUI's OnClick to the visible button of that name; nothing if it is hidden
		/// or disabled.</summary>
		void Click(string name)
		{
			var named = Host.AllObjects.Where(g => g.name == name).ToList();
			if (named.Count == 0)
			{
				Host.Print("no button named " + name);
				return;
			}
			GameObject go = named.FirstOrDefault(g => g.GetComponent<UIButton>() != null && Visible(g)) ?? named.FirstOrDefault(Visible);
			if (go == null) return;
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && !button.isEnabled) return;
			go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>On screen: active, not scaled to nothing, and its widget (if any) not transparent.</summary>
		static bool Visible(GameObject go)
		{
			if (!go.activeInHierarchy) return false;
			Vector3 s = go.transform.lossyScale;
			if (Mathf.Abs(s.x) < 1e-5f || Mathf.Abs(s.y) < 1e-5f) return false;
			UIWidget w = go.GetComponent<UIWidget>();
			return w == null || w.isVisible;
		}

		static string F(float v) => v.ToString("F2", Inv);

		/// <summary>The screen as text: view, visible labels and buttons, lives, car, pieces, state.</summary>
		public string Show()
		{
			var sb = new StringBuilder();
			sb.Append("view: ").Append(ViewManager.CurrentView != null ? ViewManager.CurrentView.viewName.ToString() : "none").Append('\n');
			foreach (GameObject go in Host.AllObjects)
			{
				if (!Visible(go)) continue;
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && label.enabled && label.text.Length > 0) sb.Append("label ").Append(go.name).Append(": ").Append(OneLine(label.text)).Append('\n');
				TextMesh mesh = go.GetComponent<TextMesh>();
				MeshRenderer renderer = go.GetComponent<MeshRenderer>();
				if (mesh != null && (renderer == null || renderer.enabled) && mesh.text.Length > 0) sb.Append("label ").Append(go.name).Append(": ").Append(OneLine(mesh.text)).Append('\n');
				UIButton button = go.GetComponent<UIButton>();
				if (button != null) sb.Append("button ").Append(go.name).Append(": ").Append(button.isEnabled ? "enabled" : "disabled").Append('\n');
			}
			sb.Append("lives: ").Append(scene.gamePlayView.lifeSprites.Count(l => Visible(l.gameObject))).Append('\n');
			sb.Append("car x: ").Append(F(scene.player.transform.position.x)).Append('\n');
			foreach (Ball ball in UnityEngine.Object.FindObjectsOfType<Ball>())
			{
				string kind = ball.coin ? "coin" : ball.extraLife ? "life" : "candy";
				Vector3 p = ball.transform.position;
				sb.Append("piece ").Append(kind).Append(" x=").Append(F(p.x)).Append(" y=").Append(F(p.y)).Append('\n');
			}
			sb.Append("state: ").Append(scene.logic.currentLevelState).Append('\n');
			return sb.ToString();
		}

		static string OneLine(string text) => (text ?? "").Replace("\r", "").Replace("\n", " | ");
	}
}
