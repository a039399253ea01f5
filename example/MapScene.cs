// The "map" scene's objects.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The gate pages built, a page each ten levels: map_empty (0) to (19), levels 1 to 200.</summary>
	public const int MapPages = MaxLevel / 10;

	static void BuildMap()
	{
		Persistent();
		Transform canvas = UI("Canvas").transform;

		// The map: a page a gate (its opened look, its lock, its gate), with the player's marker among them.
		MapFace face = UI("MapFace", canvas).AddComponent<MapFace>();
		face.content = Rect("content", face.transform);
		for (int n = 0; n < MapPages; n++)
		{
			GameObject page = UI("map_empty (" + n + ")", face.content, true, 0, n * face.gateHeight);
			map_emty empty = page.AddComponent<map_emty>();
			empty.mapface = face;
			empty.numbStar = Label("stars", UI("open", page.transform, false).transform, "0/30");
			UI("lock", page.transform);
			if (n == 0) continue;
			SkeletonGraphic skeleton = UI("gate (" + n + ")", page.transform).AddComponent<SkeletonGraphic>();
			skeleton.startingAnimation = "nomal";
			skeleton.Initialize(true);
			gate g = skeleton.gameObject.AddComponent<gate>();
			g.G_nomal = "nomal";
			g.G_break = "break";
			g.G_broked = "broked";
		}
		GameObject user = UI("user", face.content);
		user.AddComponent<user_map>();
		UI("frame", user.transform);
		face.avatar = Img("avatar", user.transform);
		UI("arrow", user.transform);
		Label("txt", UI("level", user.transform).transform, "1");

		GameObject friend = UI("friend");
		Img("avatar", friend.transform);
		Label("level", friend.transform);
		face.friendMarker = Host.Prefab(friend);

		for (int i = 0; i < 2; i++)
			UI("buom", face.content, true, -300 + 400 * i, 200 * i).AddComponent<buom>();

		face.btnLogin = UI("btn_login", face.transform);
		face.btnLogout = UI("btn_logout", face.transform, false);

		// The HUD: missions, gem shop, the tab buttons (the last two are not tabs) and their panels.
		GameObject hud = UI("HUD", canvas);
		FixResolutionMap fix = hud.AddComponent<FixResolutionMap>();
		fix.transMission = (RectTransform)UI("mission", hud.transform, true, -430, 700).transform;
		fix.transGemShop = (RectTransform)UI("gemShop", hud.transform, true, 0, -150).transform;
		fix.transbtnGr = (RectTransform)UI("btnGroup", hud.transform, true, -200, -310).transform;
		fix.transpnGr = (RectTransform)UI("pnGroup", hud.transform, true, 140, -310).transform;
		tabs_controller tabs = hud.AddComponent<tabs_controller>();
		tabs.isPnHudMap = true;
		tabs.btn_group = fix.transbtnGr.gameObject;
		tabs.PanelGroup = fix.transpnGr.gameObject;
		foreach (string tab in new[] { "setting", "help" })
		{
			Transform button = UI("btn_" + tab, fix.transbtnGr).transform;
			UI("btn_off", button, false);
			UI("btn_on", button);
			UI("pn_" + tab, fix.transpnGr, false);
		}
		UI("btn_share", fix.transbtnGr);
		UI("btn_invite", fix.transbtnGr);

		// The leaderboard panel, hidden until opened: rows of name and level; the first three show pictures.
		Leaderboard lb = UI("pnLeaderboard", canvas, false).AddComponent<Leaderboard>();
		lb.panel = lb.gameObject;
		lb.txtName = new Text[5];
		lb.txtLevel = new Text[5];
		Image[] top = new Image[3];
		for (int i = 0; i < 5; i++)
		{
			Transform row = UI("row" + i, lb.panel.transform).transform;
			if (i < 3) top[i] = Img("picture", row);
			lb.txtName[i] = Label("name", row);
			lb.txtLevel[i] = Label("level", row);
		}

		FB_Controller fb = UI("FB_Controller", face.transform).AddComponent<FB_Controller>();
		fb.DefaultAvt = Resources.Load<Sprite>("avatar_default");
		fb.LB_Image = top;
		fb.listIdFriends = new System.Collections.Generic.List<string>();
		fb.listIdchoose = new System.Collections.Generic.List<string>();
		fb.invitePanel = InvitePanel(canvas);
		fb.lb = lb;
		fb.dailyGift = Obj("daylygift", canvas).AddComponent<daylygift>();
	}

	/// <summary>The invite panel that FB_Controller fills: a row (picture and name) an invitable friend.</summary>
	static GameObject InvitePanel(Transform canvas)
	{
		invitePop invite = UI("invitePanel", canvas).AddComponent<invitePop>();
		invite.list = Rect("list", invite.transform);
		GameObject inviteRow = UI("row");
		Img("picture", inviteRow.transform);
		Label("name", inviteRow.transform);
		invite.row = Host.Prefab(inviteRow);
		return invite.gameObject;
	}
}
