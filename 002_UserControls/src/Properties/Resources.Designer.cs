namespace UserControls.Properties
{
    /// <summary>
    /// The library's images, read from Properties/Resources.resx.
    /// </summary>
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("UserControls.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        public static System.Drawing.Icon form_icon => (System.Drawing.Icon)ResourceManager.GetObject("form_icon");
        public static System.Drawing.Icon elmera_form_icon => (System.Drawing.Icon)ResourceManager.GetObject("elmera_form_icon");
        public static System.Drawing.Bitmap Archive1 => (System.Drawing.Bitmap)ResourceManager.GetObject("Archive1");
        public static System.Drawing.Bitmap Folder => (System.Drawing.Bitmap)ResourceManager.GetObject("Folder");
        public static System.Drawing.Bitmap Leaf => (System.Drawing.Bitmap)ResourceManager.GetObject("Leaf");
        public static System.Drawing.Bitmap Remove_new => (System.Drawing.Bitmap)ResourceManager.GetObject("Remove_new");
        public static System.Drawing.Bitmap archiv_cleanup_tinny_icon => (System.Drawing.Bitmap)ResourceManager.GetObject("archiv_cleanup_tinny_icon");
        public static System.Drawing.Bitmap connecting => (System.Drawing.Bitmap)ResourceManager.GetObject("connecting");
        public static System.Drawing.Bitmap copy_selected_item_tiny_icon => (System.Drawing.Bitmap)ResourceManager.GetObject("copy_selected_item_tiny_icon");
        public static System.Drawing.Bitmap dorrinor_ico_cddrive => (System.Drawing.Bitmap)ResourceManager.GetObject("dorrinor_ico_cddrive");
        public static System.Drawing.Bitmap dorrinor_ico_drive => (System.Drawing.Bitmap)ResourceManager.GetObject("dorrinor_ico_drive");
        public static System.Drawing.Bitmap dorrinor_ico_netdrive => (System.Drawing.Bitmap)ResourceManager.GetObject("dorrinor_ico_netdrive");
        public static System.Drawing.Bitmap ide_btn_small_clk => (System.Drawing.Bitmap)ResourceManager.GetObject("ide_btn_small_clk");
        public static System.Drawing.Bitmap ide_btn_small_nor => (System.Drawing.Bitmap)ResourceManager.GetObject("ide_btn_small_nor");
        public static System.Drawing.Bitmap ide_help12_1 => (System.Drawing.Bitmap)ResourceManager.GetObject("ide_help12_1");
        public static System.Drawing.Bitmap ide_main_dragresize => (System.Drawing.Bitmap)ResourceManager.GetObject("ide_main_dragresize");
        public static System.Drawing.Bitmap lock_icon_color => (System.Drawing.Bitmap)ResourceManager.GetObject("lock_icon_color");
        public static System.Drawing.Bitmap paste_tiny_icon => (System.Drawing.Bitmap)ResourceManager.GetObject("paste_tiny_icon");
        public static System.Drawing.Bitmap popup_logo => (System.Drawing.Bitmap)ResourceManager.GetObject("popup_logo");
        public static System.Drawing.Bitmap popup_screen_logo1 => (System.Drawing.Bitmap)ResourceManager.GetObject("popup_screen_logo1");
        public static System.Drawing.Bitmap refresh_tiny_icon => (System.Drawing.Bitmap)ResourceManager.GetObject("refresh_tiny_icon");
        public static System.Drawing.Bitmap remove_all_item_tiny_icon => (System.Drawing.Bitmap)ResourceManager.GetObject("remove_all_item_tiny_icon");
        public static System.Drawing.Bitmap remove_selected_item_tiny_icon => (System.Drawing.Bitmap)ResourceManager.GetObject("remove_selected_item_tiny_icon");
        public static System.Drawing.Bitmap set_time_down_arrow_hover => (System.Drawing.Bitmap)ResourceManager.GetObject("set_time_down_arrow_hover");
        public static System.Drawing.Bitmap set_time_down_arrow_normal => (System.Drawing.Bitmap)ResourceManager.GetObject("set_time_down_arrow_normal");
        public static System.Drawing.Bitmap set_time_up_arrow_hover => (System.Drawing.Bitmap)ResourceManager.GetObject("set_time_up_arrow_hover");
        public static System.Drawing.Bitmap set_time_up_arrow_normal => (System.Drawing.Bitmap)ResourceManager.GetObject("set_time_up_arrow_normal");
    }
}
