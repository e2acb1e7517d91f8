/*
 * Declares the application's shared WPF routed commands as public static fields of one holder
 * class, so menus, buttons and key handling anywhere in the assembly refer to the same command
 * instances. Each command gets display text, a name and this class as its owner type, and some
 * also get a keyboard gesture. A command does no work by itself: a window or control supplies a
 * CommandBinding, and WPF routes Executed and CanExecute from the focused element upward until it
 * reaches a binding for that command.
 */
using System.Windows.Input;

namespace SeldaNor.CustomCommands
{
    /// <summary>
    /// It has no access modifier, so it is internal and the commands are reachable only from this
    /// assembly. The class also serves as the owner type passed to every command.
    /// </summary>
    class KovoRTCommands
    {
        /// <summary>
        /// In each text, an underscore marks the access key, so menus underline the letter after it
        /// (here D). The second argument is the command's Name, and in every command here it equals
        /// the field name.
        /// </summary>
        public static RoutedUICommand DilyOverview = new RoutedUICommand("_Dily", "DilyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ObjectVariantyOverview= new RoutedUICommand("_Varianty", "ObjectVariantyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ObjectPodskupinyOverview = new RoutedUICommand("_Podskupiny", "ObjectPodskupinyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ObjectSkupinyOverview = new RoutedUICommand("_Skupiny", "ObjectSkupinyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ObjectSestavyOverview = new RoutedUICommand("_Sestavy", "ObjectSestavyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand SestavyOverview = new RoutedUICommand("_Hotové sestavy", "SestavyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand KonstrukceOverview = new RoutedUICommand("_Konstrukce", "KonstrukceOverview", typeof(KovoRTCommands));
        public static RoutedUICommand VlastnostiOverview = new RoutedUICommand("Definované _vlastnosti", "VlastnostiOverview", typeof(KovoRTCommands));
        public static RoutedUICommand TypyOtvirkyOverview = new RoutedUICommand("T_ypy otvírky", "TypyOtvirkyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand TvaryOverview = new RoutedUICommand("_Tvary", "TvaryOverview", typeof(KovoRTCommands));
        public static RoutedUICommand TvaryOldOverview = new RoutedUICommand("Tvar_y [staré]", "TvaryOldOverview", typeof(KovoRTCommands));
        public static RoutedUICommand BarvyOverview = new RoutedUICommand("_Barvy", "BarvyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ZalamovaniOverview = new RoutedUICommand("Z_alamování", "ZalamovaniOverview", typeof(KovoRTCommands));
        public static RoutedUICommand TypySestavOverview = new RoutedUICommand("Typy _sestav", "TypySestavOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ZakazniciOverview = new RoutedUICommand("_Zákazníci", "ZakazniciOverview", typeof(KovoRTCommands));
        public static RoutedUICommand DruhyOverview = new RoutedUICommand("Dru_hy dílů", "DruhyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand RabatoveSkupinyOverview = new RoutedUICommand("_Rabatové skupiny", "RabatoveSkupinyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ModelyOverview = new RoutedUICommand("_Modely", "ModelyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand Settings = new RoutedUICommand("_Základní nastavení", "Settings", typeof(KovoRTCommands));
        /// <summary>
        /// Access keys repeat across the class: D, U, M and S each appear in several texts. When
        /// two items in the same menu share one, pressing it cycles focus between them instead of
        /// invoking either.
        /// </summary>
        public static RoutedUICommand UserSettings = new RoutedUICommand("_Uživatelské nastavení", "UserSettings", typeof(KovoRTCommands));
        public static RoutedUICommand OpracovaniOverview= new RoutedUICommand("Opra_cování", "OpracovaniOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ProfiloveSystemyOverview = new RoutedUICommand("Pro_filové systémy", "ProfiloveSystemyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand MaterialyOverview = new RoutedUICommand("_Materiály", "MaterialyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand NalehavkyOverview = new RoutedUICommand("Naleháv_ky", "NalehavkyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand OsyOverview = new RoutedUICommand("_Osy", "OsyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand VuleOverview = new RoutedUICommand("_Vůle", "VuleOverview", typeof(KovoRTCommands));
        public static RoutedUICommand PolodrazkyOverview = new RoutedUICommand("_Polodrážky", "PolodrazkyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand BezpecnostiOverview = new RoutedUICommand("B_ezpečnosti", "BezpecnostiOverview", typeof(KovoRTCommands));
        public static RoutedUICommand DornyOverview = new RoutedUICommand("_Dorny", "DornyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand OtviraniOverview = new RoutedUICommand("Otvírá_ní", "OtviraniOverview", typeof(KovoRTCommands));
        public static RoutedUICommand PoziceOverview = new RoutedUICommand("Po_zice", "PoziceOverview", typeof(KovoRTCommands));
        public static RoutedUICommand UsersOverview = new RoutedUICommand("_Uživatelé", "UsersOverview", typeof(KovoRTCommands));
        public static RoutedUICommand PrirazeniUzivateluOverview = new RoutedUICommand("_Přiřazení uživatelů", "PrirazeniUzivateluOverview", typeof(KovoRTCommands));
        public static RoutedUICommand KlikyOverview = new RoutedUICommand("_Kliky", "KlikyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ObjednavkyOverview = new RoutedUICommand("_Objednavky", "ObjednavkyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand DoplnkyOverview = new RoutedUICommand("_Doplňky", "DoplnkyOverview", typeof(KovoRTCommands));
        public static RoutedUICommand DopravaOverview = new RoutedUICommand("_Doprava", "DopravaOverview", typeof(KovoRTCommands));
        public static RoutedUICommand ObjednaciMistaOverview = new RoutedUICommand("Objednací _místa", "ObjednaciMistaOverview", typeof(KovoRTCommands));
        public static RoutedUICommand SadyDiluOverview = new RoutedUICommand("_Sady dílů", "SadyDiluOverview", typeof(KovoRTCommands));
        public static RoutedUICommand TextyOverview = new RoutedUICommand("Te_xty", "TextyOverview", typeof(KovoRTCommands));
        /// <summary>
        /// About's text has no underscore, so it gives no access key.
        /// </summary>
        public static RoutedUICommand About = new RoutedUICommand("O programu", "About", typeof(KovoRTCommands));
        /// <summary>
        /// This is the first command with a gesture. Gestures passed here fill the command's
        /// InputGestures, so F11 works in every view that binds the command, and it fires whenever
        /// the focused element's route reaches such a binding, without any menu.
        /// </summary>
        public static RoutedUICommand CopyRozmery = new RoutedUICommand("Kopírovat _rozměry", "CopyRozmery", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F11) }));
        /// <summary>
        /// From here through EditHotovaSestava every text is the same string, so a menu item or
        /// tooltip that falls back to Command.Text cannot tell these commands apart, and only the
        /// Name differs. Ctrl+N is also attached to ObjednavkaGlobalAdd and ZakazkaGlobalAdd. A
        /// gesture only fires a command that has a binding on the focused element's route, so which
        /// of the three runs depends on the bindings the active view supplies.
        /// </summary>
        public static RoutedUICommand ObjednavkaAdd = new RoutedUICommand("Increase Stamina", "ObjednavkaAdd", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.N, ModifierKeys.Control) }));
        /// <summary>
        /// A command without a gesture runs only from a command source such as a button or menu
        /// item, or from an explicit Execute call. When no CommandBinding lies on the route,
        /// CanExecute is false and such sources appear disabled.
        /// </summary>
        public static RoutedUICommand ObjednavkaDel = new RoutedUICommand("Increase Stamina", "ObjednavkaDel", typeof(KovoRTCommands));
        public static RoutedUICommand ObjednavkaEdit = new RoutedUICommand("Increase Stamina", "ObjednavkaEdit", typeof(KovoRTCommands));
        /// <summary>
        /// Ctrl+P here and Ctrl+E on the next line repeat on TiskZakazky and ExportZakazky below.
        /// They are resolved the same way as Ctrl+N, by whichever view binds the command.
        /// </summary>
        public static RoutedUICommand TiskObjednavky = new RoutedUICommand("Increase Stamina", "TiskObjednavky", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.P, ModifierKeys.Control) }));
        public static RoutedUICommand ExportObjednavky = new RoutedUICommand("Increase Stamina", "ExportObjednavky", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.E, ModifierKeys.Control) }));
        public static RoutedUICommand ObjednavkaGlobalAdd = new RoutedUICommand("Increase Stamina", "ObjednavkaGlobalAdd", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.N, ModifierKeys.Control) }));
        public static RoutedUICommand ObjednavkaAddDily = new RoutedUICommand("Increase Stamina", "ObjednavkaAddDily", typeof(KovoRTCommands));
        public static RoutedUICommand ObjednavkaAddZakazky = new RoutedUICommand("Increase Stamina", "ObjednavkaAddZakazky", typeof(KovoRTCommands));
        public static RoutedUICommand ObjednavkaAddSadyDilu = new RoutedUICommand("Increase Stamina", "ObjednavkaAddSadyDilu", typeof(KovoRTCommands));

        /// <summary>
        /// Ctrl+N again, the third command to carry it (see ObjednavkaAdd).
        /// </summary>
        public static RoutedUICommand ZakazkaGlobalAdd = new RoutedUICommand("Increase Stamina", "ZakazkaGlobalAdd", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.N, ModifierKeys.Control) }));

        public static RoutedUICommand ZakazkaAdd = new RoutedUICommand("Increase Stamina", "ZakazkaAdd", typeof(KovoRTCommands));
        public static RoutedUICommand ZakazkaAddPozice = new RoutedUICommand("Increase Stamina", "ZakazkaAddPozice", typeof(KovoRTCommands));
        public static RoutedUICommand ZakazkaAddDilSumare = new RoutedUICommand("Increase Stamina", "ZakazkaAddDilSumare", typeof(KovoRTCommands));
        public static RoutedUICommand PoziceZakazkyEdit = new RoutedUICommand("Increase Stamina", "PoziceZakazkyEdit", typeof(KovoRTCommands));
        /// <summary>
        /// Ctrl+D belongs to this command alone.
        /// </summary>
        public static RoutedUICommand DalsiPoziceZakazky = new RoutedUICommand("Increase Stamina", "DalsiPoziceZakazky", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.D, ModifierKeys.Control) }));
        public static RoutedUICommand DilyEdit = new RoutedUICommand("Increase Stamina", "DilyEdit", typeof(KovoRTCommands));
        public static RoutedUICommand TiskZakazky = new RoutedUICommand("Increase Stamina", "TiskZakazky", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.P, ModifierKeys.Control) }));
        public static RoutedUICommand ExportZakazky = new RoutedUICommand("Increase Stamina", "ExportZakazky", typeof(KovoRTCommands), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.E, ModifierKeys.Control) }));
        public static RoutedUICommand CalcPoziceZakazky = new RoutedUICommand("Increase Stamina", "CalcPoziceZakazky", typeof(KovoRTCommands));
        public static RoutedUICommand TiskVlastnosti = new RoutedUICommand("Increase Stamina", "TiskVlastnosti", typeof(KovoRTCommands));

        public static RoutedUICommand AddHotovaSestava = new RoutedUICommand("Increase Stamina", "AddHotovaSestava", typeof(KovoRTCommands));
        public static RoutedUICommand DeleteHotovaSestava = new RoutedUICommand("Increase Stamina", "DeleteHotovaSestava", typeof(KovoRTCommands));
        public static RoutedUICommand EditHotovaSestava = new RoutedUICommand("Increase Stamina", "EditHotovaSestava", typeof(KovoRTCommands));

        /// <summary>
        /// Like About, this text has no underscore and so no access key. It is the only overview
        /// command declared after the action commands.
        /// </summary>
        public static RoutedUICommand HotoveSestavyMaterialyOverview= new RoutedUICommand("Hotové sestavy s materiály", "HotoveSestavyMaterialyOverview", typeof(KovoRTCommands));
        
    }
}
