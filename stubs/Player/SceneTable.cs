// The start program standing in for the Unity player: its scene table (Loading, Login, Lobby, Fighting), the root objects each scene holds, named as the code finds them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static class SceneTable
    {
        /// <summary>Fills EngineRuntime.Scenes and the counts that only a scene holds.</summary>
        public static void Fill()
        {
            EngineRuntime.Scenes["Loading"] = BuildLoading;
            EngineRuntime.Scenes["Login"] = BuildLogin;
            EngineRuntime.Scenes["Lobby"] = BuildLobby;
            EngineRuntime.Scenes["Fighting"] = BuildFighting;

            Dictionary<string, int> counts = EngineRuntime.Counts;
            // Login: the three country toggles of the role creation (RoleSelectionManager.Start uses toggles[0]).
            counts["RoleSelectionManager.toggles"] = 3;
            counts["RoleSelectionManager.nameSprites"] = 2;
            // Lobby: the building menu's button groups hold one, two and three buttons (Menu.SelectBtnTipsList).
            counts["oneBtn:BtnTips"] = 1;
            counts["twoBtn:BtnTips"] = 2;
            counts["threeBtn:BtnTips"] = 3;
            // Building popups: up to three bars (BuildingInfoPop / UpgradeOrBuildingPop use processBars[0..2], wineBars[0]).
            counts["BuildingInfoPop.processBars"] = 3;
            counts["UpgradeOrBuildingPop.processBars"] = 3;
            counts["UpgradeOrBuildingPop.wineBars"] = 1;
            // Fighting: five hero slots a side (FightingManager.SetTroop), three speed buttons (speedUpInfoList[0..2]),
            // two hero pictures a side (HeroTexManager uses [0] and [1]), eight energy pips (FightingManager.maxEnergy).
            counts["FightingManager.selfHero"] = 5;
            counts["FightingManager.enemyHero"] = 5;
            counts["FightingManager.speedUpInfoList"] = 3;
            counts["HeroTexManager.selfHeroTexShow"] = 2;
            counts["HeroTexManager.enemyHeroTexShow"] = 2;
            counts["HeroTexManager.labelTweens"] = 2;
            // One font a kind of floating number (ShowNumber.Init indexes it by ShowTextType).
            counts["ShowNumber.fontList"] = Enum.GetValues(typeof(ShowTextType)).Length;
            counts["PlayerBaseInfo.energySprite"] = 8;
            // Mail list rows: title, sender, time (MailBtnAScript) or text, time (MailBtnB/CScript).
            counts["MailBtnAScript.mailLab"] = 3;
            counts["MailBtnBScript.mailLab"] = 2;
            counts["MailBtnCScript.mailLab"] = 2;
            // The key-chest wheel: the places the box lands on (LuckGame.spriteList).
            counts["LuckGame.spriteList"] = 8;
            // The tavern draw's star effect: ChostScript.Init recolours starP[0..] and stopStar[..]; ChostStarMove pairs starP with stars01.
            counts["ChostScript.starP"] = 1;
            counts["ChostScript.stars01"] = 1;
            counts["ChostScript.stopStar"] = 1;
            // The soldiers of a rank: each troop type's prefab holds five animated soldiers (RankerLeader.SetRankAnim).
            counts["hoursePrefab(Clone):RankerAnimManager"] = 5;
            counts["gunPrefab(Clone):RankerAnimManager"] = 5;
            counts["bowPrefab(Clone):RankerAnimManager"] = 5;
            // Campaign popups: the nine seats of the enemy troop, three stars a stage, three star chests a chapter.
            counts["EnsurePopManager.position"] = 9;
            counts["GateBtn.starSprite"] = 3;
            counts["StarRewardManager.rewardBtnList"] = 3;
            // RechargePanel: the first-recharge reward shows two goods (PayFirstRewardPro), each a picture, a count and a worth.
            counts["FirstPayManager.img"] = 2;
            counts["FirstPayManager.num"] = 2;
            counts["FirstPayManager.pNum"] = 2;
            // InvitePanel: one gold and one level label per apprentice reward (StudentRewardPro).
            counts["InviteManager.money"] = 4;
            counts["InviteManager.Lv"] = 4;
            // An apprentice's row: the four reward boxes along its level bar (StudentScript.RewardBox, after rewards taken at 0/15/30/45).
            counts["StudentScript.box"] = 4;
            // Arena: five hero heads on each player's row (ArenaPlayerItem.InitInf fills heroList[0..4]).
            counts["ArenaPlayerItem.heroList"] = 5;
            // Heroes: the two lists of the hero screen (grid[0] seats, grid[1] heroes), the nine cells of the formation.
            counts["SelectHeroManager.grid"] = 2;
            counts["TrooperManager.position"] = 9;
            // The hero popup's four equipment slots (weapon, armour, mount, book: slot[type - 1]).
            counts["HeroShowManager.slot"] = 4;
            counts["HeroShowManger.slot"] = 4;
            // The equipment popup's three gem holes.
            counts["NewEquip_Gem.GemPosition"] = 3;
            counts["EquipmentManager.equipGem"] = 3;
            // The star map: twelve souls a layer; a soul's tip lists up to three costs.
            counts["StarSoulManager.position"] = 12;
            counts["StarSoulManager.lineSprite"] = 6;
            counts["StarTipPanel.SoulEffect"] = 3;
            // A hero's skills: its own skill and the chain skills of seats 1 and 2 (NewHeroSkill_heroShow uses [0..2], the two seat marks greenSelect[0..1]).
            counts["NewHeroSkillShow.position"] = 3;
            counts["NewHeroSkill_heroShow.mainHeroSkill"] = 3;
            counts["NewHeroSkill_heroShow.selectHeroSkill"] = 3;
            counts["NewHeroSkill_heroShow.greenSelect"] = 2;
            // The barracks: one troop bar a seat of the battle line (BarrackManager.Init fills [0..4] and hides the rest).
            counts["BarrackManager.heroBarrackList"] = 5;
            // The equipment tip's three gem holes; the sell popup's skills: the hero's own [0] and its three skill seats [1..3] (HeroSkillDataManager).
            counts["Equip_Show.equipGem"] = 3;
            counts["SellHeroManager.heroSkillPic"] = 4;
            counts["SellHeroManager.heroSkillText"] = 4;
            // A star soul has one effect (StarSoulPro's effect ids): one label on each popup that lists them.
            counts["StarComposeSuccess.effect"] = 1;
            counts["StarShowPanel.EffectLabel"] = 1;
            counts["StarTipPanel.EffectLabel"] = 1;
            // A lit soul's popup lists no costs: StarShowPanel.Init fills none of its cost cells.
            counts["StarShowPanel.SoulEffect"] = 0;
            // The chip strengthening panel's five stars, one a star rank (OfficerStarPro 1..5).
            counts["ChipUpManager.star"] = 5;
            // Fields a prefab leaves empty (0): the script loads the popup itself when it is empty (ChipUpManager.ShowSelectHero).
            counts["ChipUpManager.selectHeroPanel"] = 0;
            // A cost cell points back at the equipment evolve screen only when that screen fills it (Equipment_Evolve.Init): the hero evolve popup's cells hold none.
            counts["EvolvePosition.equipment_Evolve"] = 0;
        }

        static GameObject Child(GameObject parent, string name, params Type[] types)
        {
            GameObject go = EngineRuntime.CreatePlaceholder(name, types);
            go.transform.parent = parent.transform;
            return go;
        }

        /// <summary>Puts go under new plain holders (outermost first) at its place, for scripts that reach go.transform.parent(.parent).</summary>
        static void Nest(Component c, params string[] holders)
        {
            if (c == null) return;
            Transform place = c.transform.parent;
            foreach (string h in holders)
            {
                GameObject holder = EngineRuntime.CreatePlaceholder(h);
                holder.transform.parent = place;
                place = holder.transform;
            }
            c.transform.parent = place;
        }

        static void Replace(GameObject old)
        {
            if (old != null) UnityEngine.Object.DestroyImmediate(old);
        }

        /// <summary>The popup parent of Login, Lobby and Fighting: tag PopViewParent, its panels named as CloseAllPop expects.</summary>
        static PopViewManager BuildPopViews()
        {
            GameObject go = EngineRuntime.CreatePlaceholder("PopViewManager", typeof(UIPanel), typeof(PopViewManager));
            go.tag = "PopViewParent";
            PopViewManager pvm = go.GetComponent<PopViewManager>();
            pvm.loadingPanel.name = "LoadingPanel";
            pvm.loadingPanel.gameObject.SetActive(false);
            pvm.smallLoadingPanel.name = "SmallLoadingPanel";
            pvm.smallLoadingPanel.gameObject.SetActive(false);
            pvm.scenePanel.transform.parent = null;

            TextTipsManager tips = pvm.textTipsManager;
            tips.name = "TextTipsPanel";
            if (tips.GetComponent<UIPanel>() == null) tips.gameObject.AddComponent<UIPanel>();
            // The tip prefab: a label that fades out and then hides itself (TextTipsInfo.OnFinished).
            GameObject template = new GameObject("textLabel");
            template.transform.parent = tips.transform;
            template.SetActive(false);
            TextTipsInfo info = template.AddComponent<TextTipsInfo>();
            GameObject labelGo = new GameObject("label");
            labelGo.transform.parent = template.transform;
            info.textLabel = labelGo.AddComponent<UILabel>();
            TweenAlpha fade = template.AddComponent<TweenAlpha>();
            fade.from = 1f;
            fade.to = 0f;
            fade.duration = 10f;
            fade.onFinished.Add(new EventDelegate(info, "OnFinished"));
            info.tweener = fade;
            Replace(tips.textLabel);
            tips.textLabel = template;
            return pvm;
        }

        static void BuildLoading()
        {
            EngineRuntime.CreatePlaceholder("LoadingManger", typeof(LoadingManger));
        }

        static void BuildLogin()
        {
            BuildPopViews();
            GameObject go = EngineRuntime.CreatePlaceholder("LoginManager", typeof(LoginManager));
            LoginManager login = go.GetComponent<LoginManager>();
            // Role creation shows only when a new account enters the game.
            login.roleSelectionManager.gameObject.SetActive(false);
            // Its country toggles form radio group 1, named "<roleSelectHeroProId><country>Toggle" (RandomName, SelectCountry);
            // two hero pictures that take turns (ShowHero), each with its slide tween.
            RoleSelectionManager role = login.roleSelectionManager;
            string[] toggleNames = { "100WeiToggle", "200ShuToggle", "300WuToggle" };
            for (int i = 0; i < toggleNames.Length; i++)
            {
                role.toggles[i].name = toggleNames[i];
                role.toggles[i].group = 1;
            }
            role.toggles[0].startsActive = true;
            role.tweeners = new UITweener[2];
            for (int i = 0; i < 2; i++)
            {
                role.selectInitHeroTexList.Add(Child(role.gameObject, "heroTex" + i, typeof(TweenPosition), typeof(SelectInitHeroTex)).GetComponent<SelectInitHeroTex>());
                role.tweeners[i] = Child(role.gameObject, "nameTween" + i, typeof(TweenPosition)).GetComponent<TweenPosition>();
            }
            // The server list: hidden until the list arrives; its script sits on a child, which hides its parent after a pick.
            Child(login.serverListPop, "ServerList", typeof(ServerListManager));
            login.serverListPop.SetActive(false);
        }

        /// <summary>The lobby menu's buttons (object name, popup). PopJumpControl reads the names VipBtn and ExploitBtn.</summary>
        static readonly KeyValuePair<string, PopViewEnum>[] MenuButtons =
        {
            new KeyValuePair<string, PopViewEnum>("GateBtn", PopViewEnum.Lobby_GateInPanel),
            new KeyValuePair<string, PopViewEnum>("HeroBtn", PopViewEnum.Lobby_SelectHeroPop),
            new KeyValuePair<string, PopViewEnum>("BarrackBtn", PopViewEnum.Lobby_BarrackPanel),
            new KeyValuePair<string, PopViewEnum>("KitbagBtn", PopViewEnum.Lobby_KitbagPop),
            new KeyValuePair<string, PopViewEnum>("ArenaBtn", PopViewEnum.Lobby_ArenaInPanel),
            new KeyValuePair<string, PopViewEnum>("SelectLevelBtn", PopViewEnum.Lobby_SelectLevelPop),
            new KeyValuePair<string, PopViewEnum>("PlunderBtn", PopViewEnum.Lobby_PlunderInPanel),
            new KeyValuePair<string, PopViewEnum>("StarSoulBtn", PopViewEnum.Lobby_StarSoulPanel),
            new KeyValuePair<string, PopViewEnum>("ChipUpBtn", PopViewEnum.ChipUpPanel),
            new KeyValuePair<string, PopViewEnum>("PlotBtn", PopViewEnum.Lobby_Plot),
            new KeyValuePair<string, PopViewEnum>("WineBtn", PopViewEnum.Lobby_WinePanel),
            new KeyValuePair<string, PopViewEnum>("MallBtn", PopViewEnum.Lobby_MallPanel),
            new KeyValuePair<string, PopViewEnum>("LuckyBoxBtn", PopViewEnum.Lobby_LuckyBox),
            new KeyValuePair<string, PopViewEnum>("MissionBtn", PopViewEnum.Lobby_Mission),
            new KeyValuePair<string, PopViewEnum>("MailBtn", PopViewEnum.Lobby_MailBoxPanel),
            new KeyValuePair<string, PopViewEnum>("RegisterBtn", PopViewEnum.Lobby_RegisterPanel),
            new KeyValuePair<string, PopViewEnum>("OnlineRewardBtn", PopViewEnum.OnlineReward),
            new KeyValuePair<string, PopViewEnum>("FirstPayBtn", PopViewEnum.Lobby_FirstPayPanel),
            new KeyValuePair<string, PopViewEnum>("VipBtn", PopViewEnum.Lobby_Vippanel),
            new KeyValuePair<string, PopViewEnum>("ExploitBtn", PopViewEnum.GoldPointPanel),
            new KeyValuePair<string, PopViewEnum>("ContributeBtn", PopViewEnum.GoldPointPanel),
            new KeyValuePair<string, PopViewEnum>("RankingBtn", PopViewEnum.Lobby_Ranking),
            new KeyValuePair<string, PopViewEnum>("SetupBtn", PopViewEnum.Lobby_Setup),
            new KeyValuePair<string, PopViewEnum>("MoreBtn", PopViewEnum.None),
        };

        static void BuildLobby()
        {
            BuildPopViews();
            GameObject lobbyGo = EngineRuntime.CreatePlaceholder("LobbyManager", typeof(LobbyManager));
            LobbyManager lobby = lobbyGo.GetComponent<LobbyManager>();
            if (lobby.lobbyMenuToggleList == null) lobby.lobbyMenuToggleList = new List<LobbyMenuToggle>();
            // Each red-dot label sits in a badge that LobbyManager.RefreshTipsNum shows and hides.
            Nest(lobby.lobbyBtnTipsLabel, "lobbyBtnTips");
            Nest(lobby.funcBtnTipsLabel, "funcBtnTips");
            Nest(lobby.fightingBtnTipsLabel, "fightingBtnTips");
            Nest(lobby.heroBtnTipsLabel, "heroBtnTips");
            // The lobby menu: one button a feature, each carrying PopJumpControl with the popup set in the inspector.
            foreach (KeyValuePair<string, PopViewEnum> b in MenuButtons)
            {
                GameObject btn = Child(lobby.menuScrollView, b.Key, typeof(UIButton), typeof(PopJumpControl));
                PopJumpControl jump = btn.GetComponent<PopJumpControl>();
                jump.popViewName = b.Value;
                // The tutorial finds its targets by tag (NoviceLead.FindGameObject; GuidePro names "Lobby/Menu/<button>").
                btn.tag = "Lobby/Menu/" + b.Key;
                Replace(jump.mButton != null ? jump.mButton.gameObject : null);
                jump.mButton = btn.GetComponent<UIButton>();
                // The count badge: the label's parent shows and hides; its grandparent (the button) holds "NewSprite".
                Nest(jump.tipsCountLabel, "badge");
            }
            // The hero codex button carries CreatePop (it opens Lobby/Illustrations on a tap).
            Child(lobby.menuScrollView, "IllustrationsBtn", typeof(UIButton), typeof(CreatePop));

            // The town's camera: GetGain maps the flying gain icons through it (NGUITools.FindCameraForLayer).
            EngineRuntime.CreatePlaceholder("Camera", typeof(Camera)).tag = "MainCamera";
            GameObject town = EngineRuntime.CreatePlaceholder("GameSceneManager", typeof(GameSceneManager));
            // One building a floor; the object name starts with the floor id (Building.Awake).
            List<int> floors = new List<int>(Singleton<UserDataManager>.Instance.downLoadDataManager.mFloorProList.Keys);
            floors.Sort();
            foreach (int floorId in floors)
            {
                GameObject b = Child(town, floorId.ToString("000") + "Floor", typeof(Building));
                Building building = b.GetComponent<Building>();
                // Building shows and hides infoLabel's grandparent and harvestCoinOrForage's parent.
                Nest(building.infoLabel, "info", "infoBg");
                Nest(building.harvestCoinOrForage, "harvest");
                // The gain label prefab: a label with the tween that floats it (Building.ShowGain destroys the copy after the tween).
                Replace(building.gainLabel);
                building.gainLabel = Child(b, "gainLabel", typeof(UILabel), typeof(TweenPosition));
            }
            // The building menu: its three button groups (see the counts; Menu.Awake caches them while active), moved onto a building when shown.
            // It grows in and shrinks away by its own scale tween (Menu.Show / Hide), and starts shrunk.
            Menu menu = Child(town, "Menu", typeof(TweenScale), typeof(Menu)).GetComponent<Menu>();
            Replace(menu.scale != null && menu.scale.gameObject != menu.gameObject ? menu.scale.gameObject : null);
            menu.scale = menu.GetComponent<TweenScale>();
            menu.scale.from = new Vector3(0, 0, 1);
            menu.scale.enabled = false;
            menu.transform.localScale = menu.scale.from;

            // The mini chat window that openChatMini shows and hides: ChatManager with its ChatInput (the input field and send button),
            // as the placeholder window answers it (a script of the scene, so filled).
            ChatManager chat = lobby.openChatWindow.GetComponent<ChatManager>();
            Replace(chat.mChatInput.mChatManager != null && chat.mChatInput.mChatManager != chat ? chat.mChatInput.mChatManager.gameObject : null);
            chat.mChatInput.mChatManager = chat;
            // The input field's submit (the keyboard's Done) sends, as returnBtn does.
            chat.mChatInput.GetComponent<UIInput>().onSubmit.Add(new EventDelegate(chat.mChatInput, "Submit"));
            lobby.openChatWindow.SetActive(false);
        }

        static void BuildFighting()
        {
            BuildPopViews();
            GameObject go = EngineRuntime.CreatePlaceholder("FightingManager", typeof(FightingManager));
            FightingManager fighting = go.GetComponent<FightingManager>();
            // Each side's troop holds a rank leader a seat (1..9); TroopInit reads the seat from the 9th letter of the name.
            fighting.selfInit = BuildTroop(go, fighting.selfInit);
            fighting.enemyInit = BuildTroop(go, fighting.enemyInit);
            // The battle camera, which a skill's critical hit shakes (FightingManager.ShakeCamera).
            EngineRuntime.CreatePlaceholder("Camera", typeof(Camera)).tag = "MainCamera";
            // The scene's effect layers: hp numbers over the ranks, skill effects, hit particles.
            EngineRuntime.CreatePlaceholder("ShowNumberManager", typeof(ShowNumberManager));
            EngineRuntime.CreatePlaceholder("EffectManager", typeof(EffectManager));
            EngineRuntime.CreatePlaceholder("particleManager", typeof(particleManager));
            foreach (HeroFighting hero in fighting.selfHero) BuildHeroCard(hero);
            foreach (HeroFighting hero in fighting.enemyHero) BuildHeroCard(hero);
            // The portraits show the fighting heroes that HeroTexShow.Init hands them; the scene holds none of their own.
            foreach (HeroTexShow show in fighting.heroTexManager.selfHeroTexShow) ClearHero(show);
            foreach (HeroTexShow show in fighting.heroTexManager.enemyHeroTexShow) ClearHero(show);
        }

        /// <summary>A hero card: its tweens (UITweener is abstract: the scene holds concrete ones); its rank leader is the troop's (HeroFighting.Init).</summary>
        static void BuildHeroCard(HeroFighting hero)
        {
            hero.fightingSprite = Child(hero.gameObject, "fightingSprite", typeof(UISprite), typeof(TweenScale)).GetComponent<TweenScale>();
            hero.beAttackedSprite = Child(hero.gameObject, "beAttackedSprite", typeof(UISprite), typeof(TweenAlpha)).GetComponent<TweenAlpha>();
            hero.costHpLabelTween = Child(hero.gameObject, "costHpLabel", typeof(UILabel), typeof(TweenPosition)).GetComponent<TweenPosition>();
            Replace(hero.rankerLeader != null ? hero.rankerLeader.gameObject : null);
            hero.rankerLeader = null;
        }

        static void ClearHero(HeroTexShow show)
        {
            Replace(show.heroFighting != null ? show.heroFighting.gameObject : null);
            show.heroFighting = null;
            // The portrait slides in and out by a tween on its child, which HeroTexShow.Awake looks up.
            Child(show.gameObject, "slide", typeof(TweenPosition));
            show.SendMessage("Awake");
            // The group portrait's template: a texture with its crop and split line (MutiTexManager.Init copies it).
            MutiTexManager muti = show.mutiTexManager;
            Replace(muti.texturePrefab != null ? muti.texturePrefab.gameObject : null);
            GameObject template = Child(muti.gameObject, "texturePrefab", typeof(UITexture), typeof(HeroTexAnim));
            template.SetActive(false);
            muti.texturePrefab = template.GetComponent<UITexture>();
        }

        static TroopInit BuildTroop(GameObject parent, TroopInit old)
        {
            string name = old != null ? old.name : "troop";
            Replace(old != null ? old.gameObject : null);
            GameObject troop = new GameObject(name);
            troop.transform.parent = parent.transform;
            for (int seat = 1; seat <= 9; seat++)
            {
                RankerLeader ranker = Child(troop, "RankLead" + seat, typeof(RankerLeader)).GetComponent<RankerLeader>();
                ranker.costHpLabelTween = Child(ranker.gameObject, "costHpLabel", typeof(UILabel), typeof(TweenPosition)).GetComponent<TweenPosition>();
            }
            return troop.AddComponent<TroopInit>();
        }
    }
}
