using System;
using Microsoft.Win32;

namespace BribeRio
{
    /// <summary>
    /// システムのディレクトが取得できるクラスです。
    /// </summary>
    public class clsDirectory
    {
        /// <summary>
        /// アプリケーションの定義です。
        /// </summary>
        public enum enAppCode
        {
            /// <summary>プランナー</summary>
            eTSAPP_PLANNER          =   (0),
            /// <summary>ザ・提案ボード</summary>
            eTSAPP_TEIAN            =   (1),
            /// <summary>ザ・融資返済</summary>
            eTSAPP_LOAN             =   (2),
            /// <summary>ザ・プレゼン＋</summary>
            eTSAPP_KOKYAKU          =   (3),
            /// <summary>ザ・見積</summary>
            eTSAPP_MTENGOKU         =   (4),
            /// <summary>ザ・建築</summary>
            eTSAPP_KENTIKU          =   (5),
            /// <summary>ザ・入居者募集</summary>
            eTSAPP_KOUTEI           =   (6),
            eTSAPP_EMPTY_1          =   (7),
            /// <summary>ザ・模型</summary>
            eTSAPP_MOKEI            =   (8),
            /// <summary>ザ・性能</summary>
            eTSAPP_SEINOU           =   (9),
            /// <summary>ザ・営業見積</summary>
            eTSAPP_EIGYOUM          =   (10),
            eTSAPP_EMPTY_2          =   (11),
            /// <summary>（削除されました）ザ・解体見積</summary>
            eTSAPP_KAITAI           =   (12),
            /// <summary>（削除されました）ザ貸家</summary>
            eTSAPP_KANKI            =   (13),
            /// <summary>基本設計図</summary>
            eTSAPP_DAIKU            =   (14),
            /// <summary>ハイグレードCG</summary>
            eTSAPP_HIGHCG           =   (15),
            eTSAPP_TAISHIN          =   (16),
            eTSAPP_SATEI            =   (17),
            eTSAPP_MANSION          =   (18),
            /// <summary>パックメニュー</summary>
            eTSAPP_PACKMENU         =   (19),
            /// <summary>ザ・営業見積Light</summary>
            eTSAPP_MLIGHT           =   (72),
            /// <summary>If</summary>
            eTSAPP_MAX              =   (73)    ,
        }

        private string mstrKeyNameHKLM = @"SOFTWARE\LANROVO\PLANNERPRO";
        private string mstrKeyNameHKCU = @"SOFTWARE\LANROVO";
        private string mstrValueInstall = @"INSTALL_DIRECTORY";
        private string mstrValueAppData = @"APPDATA_DIRECTORY";
		/// <summary>
		/// アプリケーションのインストールディレクトリを取得します。
		/// </summary>
		/// <param name="nAppCode">int:アプリコード</param>
		/// <returns>string;インストールディレクトリ</returns>
		public string GetAppInstallDirectory(int nAppCode)
        {
			// Starts as "" so an HKLM failure by exception leaves "" rather than null; both ""
			// and null send the lookup on to the HKCU fallback below.
			string	strInstall	=	"";

			// The code is zero-padded to at least two digits, so 3 gives ...\PLANNERPRO\03\FILES
			// and 72 gives ...\PLANNERPRO\72\FILES.
			string strKeyName =  mstrKeyNameHKLM + @"\" + nAppCode.ToString("00") + @"\FILES";
			if ( nAppCode == (int)enAppCode.eTSAPP_PACKMENU ){
				////パックメニューは共通キー取得
				strKeyName = @"Software\LanroVo\PackMenu\FILES";
			}
			//HKLM
			try{
				RegistryKey rkeySoft = Registry.LocalMachine.OpenSubKey(strKeyName);
				// A missing key makes OpenSubKey return null and the call here throw
				// NullReferenceException, which is caught so strInstall becomes unchanged; a
				// present key without the value yields null, which sends the lookup on to the
				// current user.
				strInstall = (string)( rkeySoft.GetValue ( mstrValueInstall ) );
				rkeySoft.Close ( );
			} catch ( NullReferenceException nre ){
			}

			//HKLM档诀
			if ( string.IsNullOrEmpty ( strInstall ) )
            {
				//HKCU
				string strHKCU = mstrKeyNameHKCU;

				// Only these five codes have a per-user key; any other code opens
				// SOFTWARE\LANROVO itself and reads the value there.
				if ( nAppCode == (int)enAppCode.eTSAPP_PLANNER ){
					strHKCU += @"\プランナー\FILES";
				}else if ( nAppCode == (int)enAppCode.eTSAPP_TEIAN ){
					strHKCU += @"\ザ・提案ボード\FILES";
				} else if (nAppCode == (int)enAppCode.eTSAPP_PACKMENU) {
					strHKCU += @"\PackMenu\FILES";
				}else if ( nAppCode == (int)enAppCode.eTSAPP_EIGYOUM )	{
					strHKCU += @"\ザ・営業見積\FILES";
				}else if (nAppCode ==( int)enAppCode.eTSAPP_MLIGHT ){
					strHKCU += @"\営業見積Light\FILES";
				}

				try{
					RegistryKey rkeySoft = Registry.CurrentUser.OpenSubKey ( strHKCU );
					// The cast throws InvalidCastException if the value is not a string, and that
					// exception is not caught here.
					strInstall = (string)( rkeySoft.GetValue ( mstrValueInstall ) );
					rkeySoft.Close ( );
				} catch ( NullReferenceException nre ) {
				}
            }

			// Returns the path read from the registry, null when the key exists but has no value,
			// or "" when a key could not be opened.
			return strInstall;
        }

		/// <summary>
		/// アプリケーションのアプリデータディレクトリを取得します。
		/// </summary>
		/// <param name="nAppCode">int:アプリコード</param>
		/// <returns>string;アプリデータディレクトリ</returns>
		public string GetAppDataInstallDirectory(int nAppCode)
        {
			// Same "" versus null rule as the install lookup: either "" or null
			// triggers the HKCU fallback.
			string	strInstall	=	"";

			string strKeyName = mstrKeyNameHKLM + @"\" + nAppCode.ToString ( "00" ) + @"\FILES";

			if ( nAppCode == (int)enAppCode.eTSAPP_PACKMENU ){
				////パックメニューは共通キー取得
				strKeyName = @"Software\LanroVo\PackMenu\FILES";
			}

			//HKLM
			try{
				RegistryKey rkeySoft = Registry.LocalMachine.OpenSubKey ( strKeyName );
				// Reads APPDATA_DIRECTORY from the same key used for INSTALL_DIRECTORY.
				strInstall = (string)( rkeySoft.GetValue ( mstrValueAppData ) );
				rkeySoft.Close ( );
			} catch ( NullReferenceException nre ) {
			}

			//HKLM万諀
			if ( string.IsNullOrEmpty ( strInstall ) ){
				//HKCU
				string strHKCU = mstrKeyNameHKCU;

				if ( nAppCode == (int)enAppCode.eTSAPP_PLANNER ) {
					strHKCU += @"\プランナー\FILES";
				} else if ( nAppCode == (int)enAppCode.eTSAPP_TEIAN ) {
					strHKCU += @"\ザ・提案ボード\FILES";
				} else if (nAppCode == (int)enAppCode.eTSAPP_PACKMENU) {
					strHKCU += @"\PackMenu\FILES";
				} else if ( nAppCode == (int)enAppCode.eTSAPP_EIGYOUM ) {
					strHKCU += @"\ザ・営業見積\FILES";
				} else if ( nAppCode == (int)enAppCode.eTSAPP_MLIGHT ){
					strHKCU += @"\営業見積Light\FILES";
				}

				try{
					RegistryKey rkeySoft = Registry.CurrentUser.OpenSubKey ( strHKCU );
					strInstall = (string)( rkeySoft.GetValue ( mstrValueAppData ) );
					rkeySoft.Close ( );
				} catch ( NullReferenceException nre ) {
				}
			}
			return strInstall;
        }

		/// <summary>
		/// 指定されたサブレジストリキー内の指定したアイテム名に対する値を取得します。
		/// </summary>
		/// <param name="nAppCode">int:アプリコード</param>
		/// <param name="strKeyName">string:値を取得したいサブキー名を表す文字列。</param>
		/// <param name="strItemName">string:取得したい値を持つ値名を表す文字列。</param>
		/// <returns>指定した名前の値。 valueName が見つからない場合は null。</returns>
		public object GetRegData(int nAppCode,string strKeyName,string strItemName)
        {
			// Stays null when the HKLM key is missing, so like the directory lookups this method
			// falls back to HKCU on any miss.
			object objData = null;


			// strKeyName is appended under the two-digit code, e.g. code 10 with "OPTION" gives
			// SOFTWARE\LANROVO\PLANNERPRO\10\OPTION.
			string strKey = mstrKeyNameHKLM + @"\" + nAppCode.ToString ( "00" ) + @"\" + strKeyName;
			if ( nAppCode == (int)enAppCode.eTSAPP_PACKMENU ){
				////パックメニューは共通キー取得
				strKey = @"Software\LanroVo\PackMenu\" + strKeyName;
			}
			//HKLM
			try
			{
				RegistryKey rkeySoft = Registry.LocalMachine.OpenSubKey (strKey );
				// The value is returned as stored, without conversion, so the caller must cast to
				// the registry type.
				objData =  rkeySoft.GetValue(strItemName);
				rkeySoft.Close();
			}
			catch ( NullReferenceException nre ){
			}

			//HKLM档诀
			if ( objData == null )
            {
				//HKCU
				string strKeyNameHKCU = mstrKeyNameHKCU;
				// Codes other than these five leave the HKCU key as SOFTWARE\LANROVO without
				// strKeyName appended.
				if ( nAppCode == (int)enAppCode.eTSAPP_PLANNER )
					strKeyNameHKCU = strKeyNameHKCU + @"\プランナー\" + strKeyName;
				else if ( nAppCode == (int)enAppCode.eTSAPP_TEIAN )
					strKeyNameHKCU = strKeyNameHKCU + @"\ザ・提案ボード\" + strKeyName;
				else if ( nAppCode == ( int )enAppCode.eTSAPP_PACKMENU )
					strKeyNameHKCU = strKeyNameHKCU + @"\PackMenu\" + strKeyName;
				else if (nAppCode == (int)enAppCode.eTSAPP_EIGYOUM  )
					strKeyNameHKCU = strKeyNameHKCU + @"\ザ・営業見積\" + strKeyName;
				else if ( nAppCode == ( int )enAppCode.eTSAPP_MLIGHT )
					strKeyNameHKCU = strKeyNameHKCU + @"\営業見積Light\" + strKeyName;

				try
				{
					RegistryKey rkeySoft = Registry.CurrentUser.OpenSubKey ( strKeyNameHKCU );
					objData = rkeySoft.GetValue ( strItemName );
					rkeySoft.Close ( );
				}
				catch ( NullReferenceException nre ){
				}
			}

			// null when neither hive holds the value.
			return objData;
        }
    }
}
