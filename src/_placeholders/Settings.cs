// Compile placeholder (owner: Settings). Deleted when the real classes land.
using System;
using System.Windows.Forms;
namespace TelvaRo
{
    public class SecurityCustom { public string SecPrivacy { get { return "Show Records"; } } }
    public class SettingsParameters : EventArgs { public Appcustom Appearance; public Preferencecustom Preference; public SecurityCustom Security; }
    public class SDTabCtrl : TabControl { }
    public class SDAppearenceUC : UserControl
    {
        public delegate bool ColorDelegate(int ColorValue);
        public delegate byte RGBColorDelegate();
        public static event ColorDelegate ShowColorDlgEvent;
        public static event RGBColorDelegate ShowRColorDlgEvent, ShowGColorDlgEvent, ShowBColorDlgEvent;
        public Button BtnAlternatingColor = new Button(), BtnAlterTextColor = new Button(), BtnBckGroundColor = new Button();
        public CheckBox ChkAlternating = new CheckBox(), ChkBckGround = new CheckBox(), ChkboxAlterText = new CheckBox();
        void Touch() { ShowColorDlgEvent?.Invoke(0); ShowRColorDlgEvent?.Invoke(); ShowGColorDlgEvent?.Invoke(); ShowBColorDlgEvent?.Invoke(); }
    }
    public class SDSettingsForm : SDBaseForm
    {
        public delegate void AllSettingsDoneDlgEvent(object sender, SettingsParameters e);
        public static event AllSettingsDoneDlgEvent SettingsDoneEvent;
        public bool app, pref, secu;
        void Touch() { SettingsDoneEvent?.Invoke(null, null); }
    }
    public class SDSecurityForm : SDBaseForm
    {
        public delegate void SecurityDoneDlgEvent(object sender, SecurityCustom e);
        public static event SecurityDoneDlgEvent DoneEventSecurity;
        public ComboBox SecurityCmbPrivacy = new ComboBox();
        void Touch() { DoneEventSecurity?.Invoke(null, null); }
    }
}
