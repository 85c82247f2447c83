/*
 * Provides a Unity test screen that checks an exported asset set. Pressing Start reads Version.xml
 * from a folder path stored in PlayerPrefs. The ExportFileInvaildCheck coroutine then loads every
 * listed bundle from that folder, compares file sizes and registers each bundle with the
 * AssetManager. On success, OnExportFileInvaildMessage starts ResouceInvaildCheck, which loads the
 * data tables and walks every unit and stage, checking Spine skeletons, animations, icons and
 * texture formats. Progress text goes into mProcessMessage and errors into mDisPlayErrMsg, and
 * OnGUI draws both each frame in two hand-scrolled panes. OnDestroy clears the loaded bundles and
 * the test flag.
 */
using UnityEngine;
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using Game.Asset;
using Spine;
using Boomlagoon.JSON;
using Share;
using Game;
using Game.Table;
using SceneUtility = Game.SceneUtility;

public class TestBundleLoad : MonoBehaviour  {

	/// <summary>
	/// Filled by the Start button from Version.xml. OnGUI reads it only after bStart is set, so it
	/// is never dereferenced while still null.
	/// </summary>
	private VersionHeader m_version = null;
	/// <summary>
	/// Stays false until a Version.xml has been read, which keeps OnGUI from drawing panels that
	/// depend on m_version.
	/// </summary>
	private bool bStart = false;
	private string mDisPlayMsg = string.Empty;
	/// <summary>
	/// Error text is only appended while the checks run. The whole log survives across units,
	/// unlike mProcessMessage.
	/// </summary>
	private string mDisPlayErrMsg = string.Empty;
	private string mProgressMessge = string.Empty;
	private string mProgressStateMessge = string.Empty;

	/// <summary>
	/// Scroll positions must be fields because OnGUI runs every frame and rebuilds its controls
	/// from these values. The scrollbars below write them back.
	/// </summary>
	private Vector2 ProgressMsgScrollViewVector = Vector2.zero;
	private Vector2 ErrScrollViewVector = Vector2.zero;
	/// <summary>
	/// Holds the progress log for the current unit or map resource only. ResouceInvaildCheck clears
	/// it before each one.
	/// </summary>
	private string mProcessMessage = string.Empty;

	void Start() {
	}

	void OnGUI()
	{
		if (GUI.Button(new Rect(50, 0, 100, 30), "Start"))
		{
			// The export folder path must already be saved under this PlayerPrefs key. Without it
			// only an error line is set and nothing starts.
			if(!PlayerPrefs.HasKey("TestLoadSceneExportPath"))
			{
				mDisPlayMsg = "Export 패스가 지정되지 않았습니다.";
			}
			else
			{
				string path = PlayerPrefs.GetString("TestLoadSceneExportPath");
				string versionPath = string.Format("{0}/Version.xml", path);
				if(File.Exists(versionPath))
				{
					m_version = VersionStream.Read(versionPath);
					// The version list is sorted before the export coroutine calls GetList, so
					// bundles load in the order this sort leaves.
					m_version.SortLowFileSize();

					// The coroutine runs across frames. OnGUI keeps redrawing the progress fields
					// while it loads bundles.
					StartCoroutine(ExportFileInvaildCheck(path));
					bStart = true;
					mDisPlayMsg = string.Empty;
				}
				else
				{
					mDisPlayMsg = "Export 패스에 Version.xml이 없습니다.";
				}
			}
		}

		if(bStart == true)
		{
			GUIStyle guistyle;
			// The box style is copied each frame, so the alignment changes below do not alter the
			// shared skin.
			guistyle = new GUIStyle(GUI.skin.box);
			guistyle.alignment = TextAnchor.UpperLeft;

			GUI.color = new Color(1.0f, 1.0f, 1.0f);
			GUI.Label(new Rect(0, 20, Screen.width - 20, 20), m_version.VersionName, guistyle);
			GUI.color = Color.yellow;
			GUI.Label(new Rect(0, 40, Screen.width -20, 50), mDisPlayMsg, guistyle);

			GUI.color = new Color(0.0f, 1.0f, 0.0f);
			guistyle.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(0, 90, (Screen.width / 2) - 20, 50), mProgressStateMessge, guistyle);

			Rect Tagetwindows;
			Tagetwindows = new Rect(0, 140, (Screen.width / 2), 200);

			Rect RectRoot;
			RectRoot = new Rect(0, 140, 2000, 3000);

			// The content rect starts at y 140 like the viewport, so the box drawn at y 140 inside
			// lines up with the top of the view. Both scroll styles are none, so the separate
			// scrollbars below are the only way to move it.
			GUI.BeginScrollView(Tagetwindows, ProgressMsgScrollViewVector, RectRoot, GUIStyle.none, GUIStyle.none);
			guistyle.alignment = TextAnchor.UpperLeft;
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			GUI.Box(new Rect(0, 140, RectRoot.width, RectRoot.height), mProcessMessage, guistyle);
			GUI.EndScrollView();

			// Each scrollbar's range runs from 0 to the content size, and its thumb is the visible
			// window size. The returned value is stored so the view keeps its offset next frame.
			ProgressMsgScrollViewVector.x = GUI.HorizontalScrollbar(new Rect(0, 345, (Screen.width / 2), 100), ProgressMsgScrollViewVector.x, Tagetwindows.width, 0f, RectRoot.width);
			ProgressMsgScrollViewVector.y = GUI.VerticalScrollbar(new Rect((Screen.width / 2) - 20, 140, 100, Tagetwindows.height), ProgressMsgScrollViewVector.y, Tagetwindows.height, 0f, RectRoot.height);

			GUI.color = new Color(1.0f, 1.0f, 1.0f);
			guistyle.alignment = TextAnchor.MiddleCenter;

			GUI.Label(new Rect(Screen.width / 2, 100, (Screen.width/2) -10, 20), "오류 로그창", guistyle);
			int LogPositionY = 140;
			int LogPositionErrY = 140;

			// The error pane reuses the same layout shifted into the right half of the screen,
			// starting at half the screen width.
			Tagetwindows = new Rect(Screen.width / 2, LogPositionY, Screen.width, 200);
			RectRoot = new Rect(Screen.width / 2, LogPositionY, 2000, 3000);

			GUI.BeginScrollView(Tagetwindows, ErrScrollViewVector, RectRoot, GUIStyle.none, GUIStyle.none);
			guistyle.alignment = TextAnchor.UpperLeft;
			GUI.color = Color.yellow;
			GUI.Box(new Rect(Screen.width / 2, LogPositionErrY, RectRoot.width, RectRoot.height), mDisPlayErrMsg, guistyle);
			GUI.EndScrollView();

			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			ErrScrollViewVector.x = GUI.HorizontalScrollbar(new Rect(Screen.width / 2, 345, (Screen.width / 2), 100), ErrScrollViewVector.x, Tagetwindows.width, 0f, RectRoot.width);
			ErrScrollViewVector.y = GUI.VerticalScrollbar(new Rect(Screen.width - 20, LogPositionErrY, 100, Tagetwindows.height), ErrScrollViewVector.y, Tagetwindows.height, 0f, RectRoot.height);
		}
	}

	void OnDestroy()
	{
		// Resets the flag that ResouceInvaildCheck turns on, then drops every bundle registered
		// during the export check and disposes the asset manager.
		InitDefine.bTestAssetLoad = false;

		IManager<AssetManager>.Instance.ClearBundles();
		IManager<AssetManager>.DisPose();
	}

	/// <summary>
	/// Called once when the export coroutine ends. Only a successful load moves on to the
	/// table-driven resource checks.
	/// </summary>
	void OnExportFileInvaildMessage(bool bSucced, string msg)
	{
		if(bSucced == true)
		{
			mDisPlayMsg = "유효한 리소스인지 체크중입니다. ";
			mProgressMessge = string.Empty;
			StartCoroutine(ResouceInvaildCheck());
		}
		else
		{
			mDisPlayMsg = msg;
		}
	}

	/// <summary>
	/// 스파인 리소스 경로명을 던져주면 유효한 리소스인지 검사한다.
	/// 오류메시지를 리턴한다
	/// </summary>
	string CheckSpineResouce(string Path, ref SkeletonDataAsset OutSkelData)
	{
		// Returns all problems found as newline-ended lines, and an empty string means the asset
		// passed. The loaded asset goes out through OutSkelData before any check, so it is null
		// when loading fails.
		string ErrMessage = string.Empty;

		SkeletonDataAsset SkelData = IManager<AssetManager>.Instance.Load<SkeletonDataAsset>(Path);
		OutSkelData = SkelData;

		if(SkelData == null)		// 실패
		{
			ErrMessage += string.Format("{0} => Load Faield!!\n", Path);
			return ErrMessage;
		}

		// A wrong scale is recorded and checking goes on, but a missing atlas below ends the check
		// early because the material checks need atlases.
		if(SkelData.scale != 1.0f)
		{
			ErrMessage += string.Format("{0} => Scale is not One!!\n", Path);
		}

		if(SkelData.atlasAssets.Length <= 0)				// material이 없음
		{
			ErrMessage += string.Format("{0} => Material is Zero!!\n", Path);
			return ErrMessage;
		}

		if(SkelData.defaultMix != 0.0f)				// defaultMix가 0이 아님
		{
			ErrMessage += string.Format("{0} => DefaultMix is not Zero!!\n", Path);
		}

		// Only the first material of each atlas is inspected. Each failed step uses continue, so
		// one bad atlas does not stop the checks on the rest.
		for(int i = 0; i < SkelData.atlasAssets.Length; ++i)
		{
			if(SkelData.atlasAssets[i].materials[0].mainTexture == null)
			{
				ErrMessage += string.Format("{0} => Material MainTexture is NULL!!\n", Path);
				continue;
			}

			if(SkelData.atlasAssets[i].materials[0].shader == null)			// shader가 NULL
			{
				ErrMessage += string.Format("{0} => Material Shader is NULL!!\n", Path);
				continue;
			}

			// The shader name picks the texture rule. Plain Spine/Skeleton needs an RGBA4444 main
			// texture. ETC+Alpha/Spine/Skeleton needs an ETC, RGB565 or RGB24 main texture plus a
			// separate _AlphaTex. Any other shader is reported.
			if(SkelData.atlasAssets[i].materials[0].shader.name == "Spine/Skeleton")		// 흔한 Spine Skeleton 검사
			{
				Texture2D mainTexture = SkelData.atlasAssets[i].materials[0].mainTexture as Texture2D;
				ErrMessage += CheckImageFormatOriginSpine(Path, mainTexture);
				continue;
			}
			else if(SkelData.atlasAssets[i].materials[0].shader.name == "ETC+Alpha/Spine/Skeleton")
			{
				bool bA_Channel = SkelData.atlasAssets[i].materials[0].IsKeywordEnabled("A_CHANNEL");

				// Jpg 포맷체크
				Texture2D mainTexture = SkelData.atlasAssets[i].materials[0].mainTexture as Texture2D;
				ErrMessage += CheckImageFormat_ETC1_RGB565(Path, mainTexture);

				// Alpha 포맷체크
				Texture alphaTexture = SkelData.atlasAssets[i].materials[0].GetTexture("_AlphaTex");

				if(alphaTexture == null)
				{
					ErrMessage += string.Format("{0} => Material AlpahTexture is NULL!!\n", Path);
					continue;
				}

				// With the A_CHANNEL keyword on, the alpha texture must be Alpha8. Otherwise it
				// must be ETC_RGB4 or RGB565 like a color texture.
				if(bA_Channel == true)				// 알파 체널을 쓰는 녀석은 원본 Alpha8 포멧이면 된다
				{
					ErrMessage += CheckImageFormat_Alpha8(Path, alphaTexture as Texture2D);
				}
				else
				{
					ErrMessage += CheckImageFormat_ETC1_RGB565_A(Path, alphaTexture as Texture2D);
				}
				continue;
			}
			else			// 이상한 셰이더를 사용하고 있다
			{
				ErrMessage += string.Format("{0} => Does not allow shader", Path);
				continue;
			}
		}

		return ErrMessage;
	}

	string CheckSpineResouceWithAnim(string Path, string AniName)
	{
		string ErrMessage = string.Empty;

		SkeletonDataAsset OutSkelData = null;
		// Any error from the base check returns early, so OutSkelData is non-null when the
		// animation lookup below runs.
		ErrMessage = CheckSpineResouce(Path, ref OutSkelData);
		if(ErrMessage.Length != 0)
		{
			return ErrMessage;
		}

		// The animation is found by exact name in the skeleton data. A missing name adds one error
		// line.
		Spine.Animation CheckAnimation = OutSkelData.GetAnimationStateData().skeletonData.FindAnimation(AniName);
		if(CheckAnimation == null)				// 에니메이션 이름이 없는 녀석이다
		{
			ErrMessage += string.Format("{0} ==> {1} Animation Invalid!! \n", Path, AniName);
		}

		return ErrMessage;
	}

	/// <summary>
	/// Checks a unit's main Spine asset. An empty UnitPath is logged as an error and no load is
	/// attempted.
	/// </summary>
	void CheckUnitBaseResouce(Unit UnitTableData)
	{
		mProcessMessage += string.Format("{0} => Spine Checking\n", UnitTableData.Index);

		if(UnitTableData.UnitPath.Length == 0)
		{
			mDisPlayErrMsg += string.Format("{0} => Cant find Spine Resouce Name!!\n", UnitTableData.Index);
			return;
		}

		// 스파인 리소스 검사
		SkeletonDataAsset OutSkelData = null;
		string ErrMessage = CheckSpineResouce(UnitTableData.UnitPath, ref OutSkelData);
		if(ErrMessage.Length == 0)
		{
			mProcessMessage += string.Format("{0} => Spine Check Done\n", UnitTableData.Index);
		}
		else
		{
			mDisPlayErrMsg += ErrMessage;
		}
	}

	// 유닛리스트용 FaceIcon을 검사한다
	void CheckUnitFaceIconResouce(Unit UnitTableData)
	{
		// Checks the unit's face icon. An empty name, a failed sprite load and a bad format each
		// add one error line and stop.
		mProcessMessage += string.Format("{0} => FaceIcon Checking\n", UnitTableData.Index);

		if(UnitTableData.FaceName.Length == 0)
		{
			mDisPlayErrMsg += string.Format("{0} => Cant Find FaceIcon Resourece Name \n", UnitTableData.Index);
			return;
		}

		Texture2D faceIcon = SceneUtility.SpriteResource.GenerateT(UnitTableData.FaceName);
		if(faceIcon == null)
		{
			mDisPlayErrMsg += string.Format("{0} => Face Icon Failed Load!!\n", UnitTableData.UnitPath);
			return;
		}
		else
		{
			string ErrMessage = string.Empty;
			ErrMessage = CheckImageFormat(UnitTableData.FaceName, faceIcon);
			if(ErrMessage.Length == 0)
			{
				mProcessMessage += string.Format("{0} => Face Icon Check Done\n", UnitTableData.Index);
			}
			else
			{
				mDisPlayErrMsg += ErrMessage;
			}
			return;
		}
	}

	void CheckUnitSkillResouce(string SkillTypeStr, int SkillIndex, Unit UnitTableData)
	{
		mProcessMessage += string.Format("{0} => {1} Skill Resource Checking.. \n", SkillTypeStr, UnitTableData.Index);
		// The combat table uses a one-element key, matching the OneKey registration in
		// ResouceInvaildCheck.
		Game.Table.Action SkillTable = Manager.Get<Game.Table.Action>(new int[] { SkillIndex });
		if(SkillTable == null)
		{
			mDisPlayErrMsg += string.Format("{0} => {1} CombatData Invalid!! {2}Index = {1}\n", UnitTableData.Index, SkillIndex, SkillTypeStr);
			return;
		}

		// The skill's effect must load as a valid Spine asset and also contain the named
		// animation.
		string ErrMessage = CheckSpineResouceWithAnim(SkillTable.BaseEffectPath, SkillTable.BaseEffectName);
		if(ErrMessage.Length == 0)
		{
			mProcessMessage += string.Format("{0} => {1} Skill Resource Check Done\n", SkillTypeStr, UnitTableData.Index);
		}
		else
		{
			mDisPlayErrMsg += ErrMessage;
		}
	}

	// 신스킬의 경우 리더스킬에 배치된 스킬은 잘 그려주지 않는다. 이에 예외처리 추가
	void CheckUnitLeaderSkillIconResouce(int SkillIndex, Unit UnitTableData)
	{
		// The leader skill table is registered with TwoKey, so the lookup key is the skill index
		// paired with 0.
		mProcessMessage += string.Format("{0} => LeaderSkill Icon Resource Checking.. \n", UnitTableData.Index);
		LeaderSkill SkillTable = Manager.Get<LeaderSkill>(new int[] { SkillIndex, 0 });
		if(SkillTable == null)
		{
			mDisPlayErrMsg += string.Format("{0} => LeaderSkill Index Invalid!! Index = {1}\n", UnitTableData.Index, SkillIndex);
			return;
		}

		if(SkillTable.LeaderSkillIconPath.Length == 0)
		{
			mDisPlayErrMsg += string.Format("{0} => Cant Find LeaderSkillIcon Resourece Name \n", UnitTableData.Index);
			return;
		}

		Texture2D leaderSkillIcon = SceneUtility.SpriteResource.GenerateT(SkillTable.LeaderSkillIconPath);
		if(leaderSkillIcon == null)
		{
			mDisPlayErrMsg += string.Format("{0} => LeaderSkill Icon Failed Load!!\n", SkillTable.LeaderSkillIconPath);
			return;
		}
		else
		{
			string ErrMessage = string.Empty;
			ErrMessage = CheckImageFormat(SkillTable.LeaderSkillIconPath, leaderSkillIcon);
			if(ErrMessage.Length == 0)
			{
				mProcessMessage += string.Format("{0} => LeaderSkill Icon Check Done\n", UnitTableData.Index);
			}
			else
			{
				mDisPlayErrMsg += ErrMessage;
			}
			return;
		}
	}

	/// <summary>
	/// alpha8 format을 체크한다
	/// </summary>
	string CheckImageFormat_Alpha8(string Path, Texture2D texture)
	{
		// Each format check applies its rules in order: the texture must exist, have exactly one
		// mip level, and use an allowed format. The first failing rule gives the only error line.
		if(texture == null)
		{
			return string.Format("{0}  / Image NULL\n", Path);
		}

		if(texture.mipmapCount != 1)			// 밉맵이 체크되어있음
		{
			return string.Format("{0}  / Image created MipmapCout = {1}\n", Path, texture.mipmapCount);
		}

    	if(texture.format == TextureFormat.Alpha8)
		{
			return string.Empty;
		}

		return string.Format("{0}  / is'nt Alpha8 Image Format = {1}\n", Path, texture.format.ToString());
	}

	/// <summary>
	/// Accepts ETC_RGB4 and RGB565. It is used for alpha textures when A_CHANNEL is off.
	/// </summary>
	string CheckImageFormat_ETC1_RGB565_A(string Path, Texture2D texture)
	{
		if(texture == null)
		{
			return string.Format("{0}  / Image NULL\n", Path);
		}

		if(texture.mipmapCount != 1)			// 밉맵이 체크되어있음
		{
			return string.Format("{0}  / Image created MipmapCout = {1}\n", Path, texture.mipmapCount);
		}

    	if(texture.format == TextureFormat.ETC_RGB4)
		{
			return string.Empty;
		}
    	else if(texture.format == TextureFormat.RGB565)
		{
			return string.Empty;
		}
		return string.Format("{0}  / Invalid Image Format = {1}\n", Path, texture.format.ToString());
	}

	/// <summary>
	/// Same as the alpha variant, but also accepts RGB24 for Spine main textures.
	/// </summary>
	string CheckImageFormat_ETC1_RGB565(string Path, Texture2D texture)
	{
		if(texture == null)
		{
			return string.Format("{0}  / Image NULL\n", Path);
		}

		if(texture.mipmapCount != 1)			// 밉맵이 체크되어있음
		{
			return string.Format("{0}  / Image created MipmapCout = {1}\n", Path, texture.mipmapCount);
		}

    	if(texture.format == TextureFormat.ETC_RGB4)
		{
			return string.Empty;
		}
    	else if(texture.format == TextureFormat.RGB565)
		{
			return string.Empty;
		}
    	else if(texture.format == TextureFormat.RGB24)
		{
			return string.Empty;
		}

		return string.Format("{0}  / Invalid Image Format = {1}\n", Path, texture.format.ToString());
	}

	/// <summary>
	/// Accepts only RGBA4444, for textures behind the plain Spine/Skeleton shader.
	/// </summary>
	string CheckImageFormatOriginSpine(string Path, Texture2D texture)
	{
		if(texture == null)
		{
			return string.Format("{0}  / Image NULL\n", Path);
		}

		if(texture.mipmapCount != 1)			// 밉맵이 체크되어있음
		{
			return string.Format("{0}  / Image created MipmapCount = {1}\n", Path, texture.mipmapCount);
		}

    	if(texture.format == TextureFormat.RGBA4444)
		{
			return string.Empty;
		}
		return string.Format("{0}  / Invalid Image Format = {1}\n", Path, texture.format.ToString());
	}

	/// <summary>
	/// The general icon rule accepts ETC_RGB4, RGB565 and RGBA4444.
	/// </summary>
	string CheckImageFormat(string Path, Texture2D texture)
	{
		if(texture == null)
		{
			return string.Format("{0}  / Image NULL\n", Path);
		}

		if(texture.mipmapCount != 1)			// 밉맵이 체크되어있음
		{
			return string.Format("{0}  / Image created MipmapCount = {1}\n", Path, texture.mipmapCount);
		}

    	if(texture.format == TextureFormat.ETC_RGB4)
		{
			return string.Empty;
		}
    	else if(texture.format == TextureFormat.RGB565)
		{
			return string.Empty;
		}
    	else if(texture.format == TextureFormat.RGBA4444)
		{
			return string.Empty;
		}

		return string.Format("{0}  / Invalid Image Format = {1}\n", Path, texture.format.ToString());
	}


	// 유닛리스트용 FaceIcon, 능력치보기용 Face, 속성인장 두개다 아이콘 경로를 사용한다고 한다
	void CheckUnitSkillIconResouce(string SKillSlotDesc, int SkillIndex, Unit UnitTableData)
	{
		// Checks the icon of one skill slot through the unit skill table, which uses a two-part
		// key with second part 0.
		mProcessMessage += string.Format("{0} => {1} Icon Resource Checking.. \n", UnitTableData.Index, SKillSlotDesc);

		UnitSkill SkillTable = Manager.Get<UnitSkill>(new int[] { SkillIndex, 0 });
		if(SkillTable == null)
		{
			mDisPlayErrMsg += string.Format("{0} => {2} Index Invalid!! Index = {1}\n", UnitTableData.Index, SkillIndex, SKillSlotDesc);
			return;
		}

		if(SkillTable.SkillIcon.Length == 0)
		{
			mDisPlayErrMsg += string.Format("{0} => Cant Find {1} Resourece Name\n", UnitTableData.Index, SKillSlotDesc);
			return;
		}

		Texture2D skillIcon = SceneUtility.SpriteResource.GenerateT(SkillTable.SkillIcon);
		if(skillIcon == null)
		{
			mDisPlayErrMsg += string.Format("{0} => {1} Icon Failed Load!!\n", SkillTable.SkillIcon, SKillSlotDesc);
			return;
		}

		string ErrMessage = string.Empty;
		ErrMessage = CheckImageFormat(SkillTable.SkillIcon, skillIcon);
		if(ErrMessage.Length != 0)
		{
			mDisPlayErrMsg += ErrMessage;
		}
		else
		{
			mProcessMessage += string.Format("{0} => {1} Icon Check Done\n", UnitTableData.Index, SKillSlotDesc);
		}
	}

	/// <summary>
	/// Groups animation names by resource path, so each path is loaded once later with all its
	/// names. A name already listed for a path is not added again.
	/// </summary>
	void InsertMapCheckDic(ref Dictionary<string, List<string>> MapResoucesDic,string ResoucePath, string AniName)
	{
		if(MapResoucesDic.ContainsKey(ResoucePath) == true)
		{
			string find = MapResoucesDic[ResoucePath].Find( a=> a == AniName);
			if(find == null)
			{
				MapResoucesDic[ResoucePath].Add(AniName);
			}
		}
		else
		{
			List<string> templist = new List<string>();
			templist.Add(AniName);
			MapResoucesDic.Add(ResoucePath, templist);
		}
	}


	IEnumerator ResouceInvaildCheck()
	{
		// 테스트 코드 성능 향상을 위한 쓸데없는 작업 스킵
		InitDefine.bTestAssetLoad = true;

		// The load type and every table path must be set before GetTable or Get is called below,
		// since those lookups read from these registrations.
		IManager<Manager>.Instance.LoadType = E_LoadType.Binary;
		IManager<Manager>.Instance.SetPath_T(typeof(Unit), "Data/Table/Unit.asset", Unit.Parse, new OneKey());
		IManager<Manager>.Instance.SetPath_T(typeof(SpecialDungeon), "Data/Table/sp_stage.asset", SpecialDungeon.Parse, new OneKey());
		IManager<Manager>.Instance.SetPath_T(typeof(Stage), "Data/Table/Stage.asset", Stage.Parse, new OneKey());
		IManager<Manager>.Instance.SetPath_T(typeof(LeaderSkill), "Data/Table/unitleaderskill.asset", LeaderSkill.Parse, new TwoKey());
		IManager<Manager>.Instance.SetPath_T(typeof(Game.Table.Action), "Data/Table/Combat.asset", Game.Table.Action.Parse, new OneKey());
		IManager<Manager>.Instance.SetPath_T(typeof(UnitSkill), "Data/Table/unitskill.asset", UnitSkill.Parse, new TwoKey());

		Table UnitTables = Manager.GetTable<Unit>();

		mDisPlayErrMsg = string.Empty;
		// 디지몬 전수검사 시작
		int Count = 0;
		// Each unit is checked in steps with a yield between them. This spreads the loads over
		// frames so OnGUI keeps updating during a long run.
		foreach(KeyValuePair<long , ITableItem> pair in UnitTables.Elements)
		{
			Unit UnitTableData = (Unit)pair.Value;
			// Count is shown before it is incremented, so the first unit of N shows "0 / N".
			mProgressStateMessge = string.Format(" {0} / {1} 검사 진행중..", Count, UnitTables.Elements.Count);

			// 기본 스파인
			mProcessMessage = string.Empty;
			CheckUnitBaseResouce(UnitTableData);
			yield return null;

			// FaceIcon
			CheckUnitFaceIconResouce(UnitTableData);
			yield return null;

			// 기본기
			if(UnitTableData.BasicSkillIndex != 0)
			{
				CheckUnitSkillResouce("BasicSkill", UnitTableData.BasicSkillIndex, UnitTableData);
			}
			yield return null;

			// 리더스킬
			if(UnitTableData.LeaderSkillIndex != 0)
			{
				CheckUnitLeaderSkillIconResouce(UnitTableData.LeaderSkillIndex, UnitTableData);
			}
			yield return null;

			// 스킬인덱스 돌면서 그리기
			for(int i = 0 ; i < UnitTableData.SkillIndex.Length; ++i)
			{
				if(UnitTableData.SkillIndex[i] != 0)
				{
					// Each non-empty slot gets two checks: its icon through the unit skill table
					// and its effect through the combat table.
					CheckUnitSkillIconResouce(string.Format("{0}번 Skill", i), UnitTableData.SkillIndex[i], UnitTableData);
					CheckUnitSkillResouce(string.Format("{0}번 Skill", i), UnitTableData.SkillIndex[i], UnitTableData);
				}
			}

			// 메모리정리
			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			++Count;
			yield return null;
		}
		mDisPlayMsg += string.Format("\n{0} / {1} 디지몬 검사완료",Count, UnitTables.Elements.Count);

		// 필드맵 리소스 검사
		mProgressStateMessge = "MapResouce를 체크중입니다.";
		yield return null;
		Table StageTables = Manager.GetTable<Stage>();

		// 혹시모르는 중복을 제거하기 위해 Dic으로 관리한다.
		Dictionary<string, List<string>> MapResouces = new Dictionary<string, List<string>>();

		int StageCount = 0;
		foreach(KeyValuePair<long , ITableItem> pair in StageTables.Elements)
		{
			mProgressStateMessge = string.Format("같은 MapResouce를 분류중입니다. {0}/{1}", StageCount, StageTables.Elements.Count);
			Stage StageTableData = (Stage)pair.Value;
			// Each stage adds five path and animation pairs, one per layer: back, back effect,
			// center, front and front effect.
			InsertMapCheckDic(ref MapResouces, StageTableData.BackPath, StageTableData.BackName);
			InsertMapCheckDic(ref MapResouces, StageTableData.BackEffectPath, StageTableData.BackEffectName);
			InsertMapCheckDic(ref MapResouces, StageTableData.CenterPath, StageTableData.CenterName);
			InsertMapCheckDic(ref MapResouces, StageTableData.FrontPath, StageTableData.FrontName);
			InsertMapCheckDic(ref MapResouces, StageTableData.FrontEffectPath, StageTableData.FrontEffectName);

			++StageCount;
			yield return null;
		}

		int MapCount = 0;
		// Each distinct path is loaded once per listed animation name. The check yields after
		// every name and cleans memory after every path.
		foreach(KeyValuePair<string, List<string>> Pair in MapResouces)
		{
			mProgressStateMessge = string.Format("{0} / {1} MapResouce 검사진행중.", MapCount, MapResouces.Count);
			mProcessMessage = string.Empty;

			for(int i = 0; i < Pair.Value.Count; ++i)
			{
				string ErrMsg = CheckSpineResouceWithAnim(Pair.Key, Pair.Value[i]);
				if(ErrMsg.Length == 0)
				{
					mProcessMessage +=	string.Format("{0} MapResource Check Done\n", Pair.Key);
				}
				else
				{
					mDisPlayErrMsg += ErrMsg;
				}
				yield return null;
			}

			// 메모리 정리
			Resources.UnloadUnusedAssets();
			System.GC.Collect();

			++MapCount;
			yield return null;
		}

		mDisPlayMsg += string.Format("\n{0} / {1} 맵리소스 검사완료",MapCount, MapResouces.Count);
		mProgressStateMessge = string.Empty;
		yield return null;
	}

	IEnumerator ExportFileInvaildCheck(string path)
	{
		// 혹시 기존에 수행중이던 Asset이 남아있는지 체크해서 초기화 한다.
		IManager<AssetManager>.Instance.ClearBundles();
		mDisPlayMsg = "Asset 로딩중입니다.";
		string BackUpResPath = string.Empty;

		string ErrString = string.Empty;
		bool bSucced = true;

		if(path == null || path.Length == 0) {
			bSucced = false;
			ErrString = "Path Name Invalid!!";
		}
		else
		{
			int Count = 0;
			List<VersionHeader.Entity> checkList = m_version.GetList();
			mProcessMessage = string.Empty;

			foreach(VersionHeader.Entity entity in checkList)
			{
				mProgressStateMessge = string.Format(" Asset 로딩 진행중 {0} / {1} ", Count,checkList.Count);
				// Failures set bSucced without breaking at once in the size-mismatch case. That
				// failed entry is still disposed and counted, and the loop then stops here on the
				// next entry.
				if(!bSucced) break;

				// The URL is the export folder plus the IntergrationData subfolder and the entity
				// name, with the file scheme, so nothing is fetched from a remote host.
				BackUpResPath = "file://" + path + "/" + "IntergrationData" + "/" + entity.name;

				WWW asset;
				// A positive CRC picks the overload that also verifies the CRC. Otherwise only the
				// version number is passed.
				if(entity.CRCCode > 0)
				{
					asset = WWW.LoadFromCacheOrDownload(BackUpResPath, entity.version, entity.CRCCode);
				}
				else{
					asset = WWW.LoadFromCacheOrDownload(BackUpResPath, entity.version);
				}

				mProgressMessge = entity.name;
				// Polls the request each frame and shows its progress until loading finishes.
				while(!asset.isDone){
					mProgressMessge = entity.name + " progress = " + asset.progress;
					yield return null;
				}

				if(asset.error != null){
					bSucced = false;
					ErrString = asset.error;
					break;
				}

				mProgressMessge = entity.name + " progress = " + "1.0f";
				string filePath = path + "/" + "IntergrationData" + "/" + entity.name;
				System.IO.FileInfo info = new System.IO.FileInfo(filePath);

				// The size listed in Version.xml is compared with the file on disk at the same
				// path. For example, a listed 1024 against a 1000-byte file fails the whole run.
				if(entity.fileSize != info.Length){
					bSucced = false;
					ErrString =  entity.name +" file size diff!!";
				}
				else{
					mProcessMessage += string.Format("{0} Succed!! CRC = {1} Size = {2}\n", entity.name, entity.CRCCode, entity.fileSize);
					Dictionary<string, AssetBundle> BundleDic = IManager<AssetManager>.Instance.GetBundleTree();
					// Dictionary.Add throws if the name is already a key, so each entity name must
					// be unique within the version list.
					BundleDic.Add(entity.name, asset.assetBundle);
				}
				// The request is disposed after its assetBundle has been stored in the bundle
				// tree.
				asset.Dispose();
				++Count;
			}
		}

		// Reports the result to OnExportFileInvaildMessage, which starts the table checks only on
		// success.
		OnExportFileInvaildMessage(bSucced, ErrString);
	}
}
