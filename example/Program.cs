// The engine's player: loads the first scene for the screen size given (640x960 by default), runs
// the frame loop by game time and forwards typed taps to the scripts; the screen is shown as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

string[] size = (args.Length > 0 ? args[0] : "640x960").Split('x');
Screen.width = int.Parse(size[0]);
Screen.height = int.Parse(size[1]);
Scenes.Register();
Application.LoadLevel(Scenes.FIRST);
Engine.Wait(0.1f);
Console.WriteLine("commands: click NAME | tap COL ROW | wait SECONDS | send NAME MESSAGE [X Y Z W] | show | quit");

string line;
while (!Engine.isQuit && (line = Console.ReadLine()) != null) {
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0) {
		continue;
	}
	try {
		switch (w[0]) {
		case "click":
		case "send":
			GameObject target = Engine.Find(w[1]);
			if (target == null) {
				Console.WriteLine("no active object named " + w[1]);
			}
			else if (w[0] == "click") {
				target.SendMessage("OnClick");
				Console.WriteLine("clicked " + w[1]);
			}
			else {
				float[] v = w.Skip(3).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
				target.SendMessage(w[2], v.Length == 4 ? new Vector4(v[0], v[1], v[2], v[3]) : null);
				Console.WriteLine("sent " + w[2] + " to " + w[1]);
			}
			break;
		case "tap":
			BlockBaseEvent board = GVarSets.gCocktailMgr.mBlockBaseEvent;
			int cell = int.Parse(w[2]) * GVarSets.giBlockCntPerRow + int.Parse(w[1]);
			GameObject tile = board.mBlockTiles == null ? null : board.mObjBlocks[board.mBlockTiles[cell].objId];
			if (tile == null || !tile.activeInHierarchy) {
				Console.WriteLine("no tile shown there");
			}
			else {
				tile.SendMessage("OnClick");
				Console.WriteLine("tapped " + tile.name + " at column " + w[1] + ", row " + w[2]);
			}
			break;
		case "wait":
			Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
			Console.WriteLine("time " + Engine.time.ToString("f2") + " s");
			break;
		case "show":
			Show();
			break;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("unknown command " + w[0]);
			break;
		}
	}
	catch (Exception e) {
		Console.WriteLine("error: " + e.Message);
	}
}

static void Show() {
	Console.WriteLine("state: " + GVarSets.gSceUIMgr.GetCurGameState());
	foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && !(o.transform.parent != null && o.transform.parent.GetComponent<BlockSubEvent>() != null))) {
		UILabel label = o.GetComponent<UILabel>();
		UISprite sprite = o.GetComponent<UISprite>();
		UIPanel panel = o.GetComponent<UIPanel>();
		Vector3 at = o.transform.localPosition;
		string turn = (at.x != 0 || at.y != 0 ? ", at " + at.x + " " + at.y : "") + (o.transform.localRotation.w < 0.9999f ? ", turned " + (2 * Math.Atan2(o.transform.localRotation.z, o.transform.localRotation.w) * 180 / Math.PI).ToString("f0") + " degrees" : "");
		if (label != null) {
			Console.WriteLine("  label " + o.name + ": " + label.text);
		}
		if (sprite != null) {
			Console.WriteLine("  sprite " + o.name + ": " + sprite.spriteName);
		}
		if (panel != null) {
			Console.WriteLine("  panel " + o.name + " (alpha " + panel.alpha.ToString("f2") + turn + ")");
		}
		if (o.GetComponent<UIButton>() != null && o.GetComponent<BlockSubEvent>() == null) {
			Console.WriteLine("  button " + o.name + turn);
		}
	}
	BlockBaseEvent board = GVarSets.gCocktailMgr.mBlockBaseEvent;
	if (board.gameObject.activeInHierarchy && board.mBlockTiles != null) {
		Console.WriteLine("  board (* selected):");
		for (int row = GVarSets.giBlockCntPerRow - 1; row >= 0; --row) {
			string cells = "";
			for (int col = 0; col < GVarSets.giBlockCntPerRow; ++col) {
				BlockSubEvent tile = board.mObjBlocks[board.mBlockTiles[row * GVarSets.giBlockCntPerRow + col].objId].GetComponent<BlockSubEvent>();
				cells += tile.mSprite.spriteName.Replace("tile", "").PadLeft(3) + (tile.mSptLock.gameObject.activeSelf ? "*" : " ");
			}
			Console.WriteLine("   " + cells);
		}
	}
	foreach (string text in GUILayout.labels) {
		Console.WriteLine("  gui: " + text);
	}
	for (int i = 0; i + 1 < GL.vertices.Count; i += 2) {
		Console.WriteLine("  line " + GL.vertices[i] + " - " + GL.vertices[i + 1]);
	}
}
