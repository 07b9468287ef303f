/*
 * Builds the query string for a gun forum page. The constructor picks the forum midx for the
 * current build type and fixes the session id and gun code into prefixParam. It then hashes the
 * session, account, nickname, level and unistate into suffixParam. The overridden url and
 * parameter properties return the build-specific endpoint and the full parameter string joined
 * from both parts.
 */
using System.IO;
using System.Text;

public class PelvedexForumService : PelvedexServicePlatform
{
	private const string unistate = "1";

	protected string prefixParam = string.Empty;
	protected string suffixParam = string.Empty;

	public PelvedexForumService(uint gunCode)
	{
		if (Singleton.Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.LIVE) {
			this.prefixParam = string.Format(
				"ssn={0}&=&midx={1}&widx=1&c1code={2}&c2code=0",
				Singleton.Singleton<GlobalValue>.Instance.ssn.ToString(),
                Singleton.Singleton<GlobalValue>.Instance.unit_forum_midx_live.ToString(),
				gunCode.ToString()
			);
		} else if (Singleton.Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.QA) {
			this.prefixParam = string.Format(
				"ssn={0}&=&midx={1}&widx=1&c1code={2}&c2code=0",
				Singleton.Singleton<GlobalValue>.Instance.ssn.ToString(),
				Singleton.Singleton<GlobalValue>.Instance.unit_forum_midx_qa.ToString(),
				gunCode.ToString()
			);
		} else {
			// Builds other than LIVE and QA use the QA forum midx.
			this.prefixParam = string.Format(
				"ssn={0}&=&midx={1}&widx=1&c1code={2}&c2code=0",
				Singleton.Singleton<GlobalValue>.Instance.ssn.ToString(),
				Singleton.Singleton<GlobalValue>.Instance.unit_forum_midx_qa.ToString(),
				gunCode.ToString()
			);
		}

		// The hash input is a plain concatenation with no separators; for example, user level 7
		// contributes "Lv.7", followed by unistate.
		this.suffixParam = this.GetMD5Hash(
			Singleton.Singleton<GlobalValue>.Instance.ssn.ToString() + 
			Singleton.Singleton<LocalUserData>.Instance.account_idx.ToString() +
			Singleton.Singleton<LocalUserData>.Instance.user_nickname +
			string.Format("Lv.{0}", Singleton.Singleton<LocalUserData>.Instance.user_level.ToString()) +
			unistate
		);
	}

	protected override string url
	{
		get{ 
			if (Singleton.Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.LIVE) {
				return "http://unitforum.example:10075/forum/list";
			} else if (Singleton.Singleton<BuildManager>.Instance.MafiaBuildType == BuildManager.BuildType.QA) {
				return "http://ts-unitforum.example:10075/forum/list";
			} else {
				return "http://ts-unitforum.example:10075/forum/list";
			}
		}
	}


	public override string parameter
	{
		get{
			// Tokens such as $GUSN$ and $LANG$ stay literal in this string; only prefixParam,
			// unistate and the hash come from values.
			return 
				this.prefixParam + 
				"&gusn=$GUSN$&nick=$USER_NICKNAME$&level=$LEVEL$&unitstat=" + PelvedexForumService.unistate +
				"&lang=$LANG$&pelvedex_fp=" + this.suffixParam;
		}
	}

	public string GetMD5Hash(string input)
	{
		System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
		StringBuilder sb = new StringBuilder();

		// Each byte becomes two lowercase hex digits, so the 16-byte MD5 digest yields a
		// 32-character string.
		for(int i = 0; i < hash.Length; i++)
			sb.Append(hash[i].ToString("x2"));

		return sb.ToString();
	}
}
