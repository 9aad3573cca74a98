/*
 * Copies the user name and password fields into the Login singleton and starts the login. The last
 * non-empty user name is kept in PlayerPrefs under "Last User" and filled in again on Show. If the
 * name field is left empty, the stored name is used with a fixed password. When nothing was ever
 * stored, PlayerPrefs.GetString returns an empty string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace HotFix_Project
{
	public class LoginPanel : BaseViewModel<LoginPanel>
	{
		public override void Init(GameObject go, int _layer)
		{
			this.btn_Load = go.transform.Find("Content/Btn_Load").GetComponent<Button>();
			this.inputUser = go.transform.Find("Content/InputUser").GetComponent<InputField>();
			this.inputPwd = go.transform.Find("Content/InputPwd").GetComponent<InputField>();
			base.Init(go, _layer);
		}

		public override void AddUIEvent()
		{
			this.btn_Load.onClick.AddListener(this.Btn_Load_OnClick);
		}

		protected void Btn_Load_OnClick()
		{
			Singleton<Login>.Instance.userName = this.inputUser.text;
			Singleton<Login>.Instance.passWord = this.inputPwd.text;
			// An empty name falls back to the remembered one; a typed name replaces what is
			// stored.
			if (string.IsNullOrEmpty(Singleton<Login>.Instance.userName))
			{
				Singleton<Login>.Instance.userName = PlayerPrefs.GetString("Last User");
				Singleton<Login>.Instance.passWord = "1";
			}
			else
			{
				PlayerPrefs.SetString("Last User", Singleton<Login>.Instance.userName);
			}
			Singleton<Login>.Instance.StartLogin();
		}

		public override void Show()
		{
			if (!string.IsNullOrEmpty(PlayerPrefs.GetString("Last User")))
			{
				this.inputUser.text = PlayerPrefs.GetString("Last User");
				this.inputPwd.text = "1";
			}
			base.Show();
		}

		private Button btn_Load = null;

		private InputField inputUser = null;

		private InputField inputPwd = null;
	}
}
