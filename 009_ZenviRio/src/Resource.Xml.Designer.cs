namespace ZenviRio
{
    public partial class Resource
    {

        public partial class Xml
        {
            
            // aapt resource value: 0x7f120000
            public const int image_share_filepaths = 2131886080;

            // aapt resource value: 0x7f120001
            public const int microsoft_maui_essentials_fileprovider_file_paths = 2131886081;

            static Xml()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Xml()
            {
            }
        }

        public partial class Styleable
        {
            
            private Styleable()
            {
            }
        }
    }
}
