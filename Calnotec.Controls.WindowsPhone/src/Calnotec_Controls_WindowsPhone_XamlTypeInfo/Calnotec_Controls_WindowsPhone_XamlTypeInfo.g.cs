#pragma warning disable 1591

#pragma warning restore 1591

namespace Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks","4.0.0.0")]
    internal class XamlTypeInfoProvider
    {
        private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>();
        
        private global::System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType> _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType>();
        
        private global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember> _xamlMembers = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlMember>();
        
        private string[] _typeNameTable;
        
        private global::System.Type[] _typeTable;
        
        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByType.TryGetValue(type, out xamlType)) {
                return xamlType;
            }
            int typeIndex = LookupTypeIndexByType(type);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            if (xamlType != null) {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }
        
        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) {
                return null;
            }
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType)) {
                return xamlType;
            }
            int typeIndex = LookupTypeIndexByName(typeName);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            if (xamlType != null) {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }
        
        public global::Windows.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName)) {
                return null;
            }
            global::Windows.UI.Xaml.Markup.IXamlMember xamlMember;
            if (_xamlMembers.TryGetValue(longMemberName, out xamlMember)) {
                return xamlMember;
            }
            xamlMember = CreateXamlMember(longMemberName);
            if (xamlMember != null) {
                _xamlMembers.Add(longMemberName, xamlMember);
            }
            return xamlMember;
        }
        
        private void InitTypeTables()
        {
            _typeNameTable = new string[27];
            _typeNameTable[0] = "Calnotec.Controls.CacheableImage";
            _typeNameTable[1] = "Windows.UI.Xaml.Controls.UserControl";
            _typeNameTable[2] = "System.Uri";
            _typeNameTable[3] = "Object";
            _typeNameTable[4] = "String";
            _typeNameTable[5] = "Windows.UI.Xaml.Media.Stretch";
            _typeNameTable[6] = "Calnotec.Controls.CacheableImage2";
            _typeNameTable[7] = "Double";
            _typeNameTable[8] = "Calnotec.Controls.PanAndZoomImage";
            _typeNameTable[9] = "Calnotec.Controls.BusyIndicator";
            _typeNameTable[10] = "Windows.UI.Xaml.Controls.ContentControl";
            _typeNameTable[11] = "Boolean";
            _typeNameTable[12] = "Calnotec.Controls.SheetImage";
            _typeNameTable[13] = "Int32";
            _typeNameTable[14] = "Windows.UI.Xaml.Media.Animation.KeyTime";
            _typeNameTable[15] = "Calnotec.Controls.RoundImage";
            _typeNameTable[16] = "Calnotec.Controls.TemplateToggleButton";
            _typeNameTable[17] = "Windows.UI.Xaml.Controls.Primitives.ToggleButton";
            _typeNameTable[18] = "Windows.UI.Xaml.DataTemplate";
            _typeNameTable[19] = "Calnotec.Controls.PanelItem";
            _typeNameTable[20] = "Calnotec.Controls.PanelControl";
            _typeNameTable[21] = "Calnotec.Controls.TemplatedItemsControl`1<Calnotec.Controls.PanelItem>";
            _typeNameTable[22] = "Windows.UI.Xaml.Controls.ItemsControl";
            _typeNameTable[23] = "Calnotec.Controls.ManualToggleButton";
            _typeNameTable[24] = "Windows.UI.Xaml.Controls.Button";
            _typeNameTable[25] = "Calnotec.Controls.GifImage";
            _typeNameTable[26] = "Windows.UI.Xaml.Controls.Control";
            _typeTable = new global::System.Type[27];
            _typeTable[0] = typeof(global::Calnotec.Controls.CacheableImage);
            _typeTable[1] = typeof(global::Windows.UI.Xaml.Controls.UserControl);
            _typeTable[2] = typeof(global::System.Uri);
            _typeTable[3] = typeof(object);
            _typeTable[4] = typeof(string);
            _typeTable[5] = typeof(global::Windows.UI.Xaml.Media.Stretch);
            _typeTable[6] = typeof(global::Calnotec.Controls.CacheableImage2);
            _typeTable[7] = typeof(double);
            _typeTable[8] = typeof(global::Calnotec.Controls.PanAndZoomImage);
            _typeTable[9] = typeof(global::Calnotec.Controls.BusyIndicator);
            _typeTable[10] = typeof(global::Windows.UI.Xaml.Controls.ContentControl);
            _typeTable[11] = typeof(bool);
            _typeTable[12] = typeof(global::Calnotec.Controls.SheetImage);
            _typeTable[13] = typeof(int);
            _typeTable[14] = typeof(global::Windows.UI.Xaml.Media.Animation.KeyTime);
            _typeTable[15] = typeof(global::Calnotec.Controls.RoundImage);
            _typeTable[16] = typeof(global::Calnotec.Controls.TemplateToggleButton);
            _typeTable[17] = typeof(global::Windows.UI.Xaml.Controls.Primitives.ToggleButton);
            _typeTable[18] = typeof(global::Windows.UI.Xaml.DataTemplate);
            _typeTable[19] = typeof(global::Calnotec.Controls.PanelItem);
            _typeTable[20] = typeof(global::Calnotec.Controls.PanelControl);
            _typeTable[21] = typeof(global::Calnotec.Controls.TemplatedItemsControl<global::Calnotec.Controls.PanelItem>);
            _typeTable[22] = typeof(global::Windows.UI.Xaml.Controls.ItemsControl);
            _typeTable[23] = typeof(global::Calnotec.Controls.ManualToggleButton);
            _typeTable[24] = typeof(global::Windows.UI.Xaml.Controls.Button);
            _typeTable[25] = typeof(global::Calnotec.Controls.GifImage);
            _typeTable[26] = typeof(global::Windows.UI.Xaml.Controls.Control);
        }
        
        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null) {
                InitTypeTables();
            }
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if(string.CompareOrdinal(_typeNameTable[i], typeName) == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        
        private int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null) {
                InitTypeTables();
            }
            for (int i=0; i<_typeTable.Length; i++)
            {
                if(type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }
        
        private object Activate_0_CacheableImage()
        {
            return new global::Calnotec.Controls.CacheableImage();
        }
        
        private object Activate_6_CacheableImage2()
        {
            return new global::Calnotec.Controls.CacheableImage2();
        }
        
        private object Activate_8_PanAndZoomImage()
        {
            return new global::Calnotec.Controls.PanAndZoomImage();
        }
        
        private object Activate_9_BusyIndicator()
        {
            return new global::Calnotec.Controls.BusyIndicator();
        }
        
        private object Activate_12_SheetImage()
        {
            return new global::Calnotec.Controls.SheetImage();
        }
        
        private object Activate_15_RoundImage()
        {
            return new global::Calnotec.Controls.RoundImage();
        }
        
        private object Activate_16_TemplateToggleButton()
        {
            return new global::Calnotec.Controls.TemplateToggleButton();
        }
        
        private object Activate_19_PanelItem()
        {
            return new global::Calnotec.Controls.PanelItem();
        }
        
        private object Activate_20_PanelControl()
        {
            return new global::Calnotec.Controls.PanelControl();
        }
        
        private object Activate_21_TemplatedItemsControl()
        {
            return new global::Calnotec.Controls.TemplatedItemsControl<global::Calnotec.Controls.PanelItem>();
        }
        
        private object Activate_23_ManualToggleButton()
        {
            return new global::Calnotec.Controls.ManualToggleButton();
        }
        
        private object Activate_25_GifImage()
        {
            return new global::Calnotec.Controls.GifImage();
        }
        
        private global::Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType xamlType = null;
            global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType userType;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];
            
            switch (typeIndex)
            {
            
            case 0:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_0_CacheableImage;
                userType.AddMemberName("FaildImage");
                userType.AddMemberName("DefaultImage");
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("CacheFolder");
                userType.AddMemberName("Stretch");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 1:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 2:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Object"));
                userType.SetIsReturnTypeStub();
                xamlType=userType;
                break;
            
            case 3:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 4:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 5:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 6:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_6_CacheableImage2;
                userType.AddMemberName("Stretch");
                userType.AddMemberName("ImageWidth");
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("CacheFolder");
                userType.AddMemberName("FaildImage");
                userType.AddMemberName("DefaultImage");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 7:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 8:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_8_PanAndZoomImage;
                userType.AddMemberName("FaildImage");
                userType.AddMemberName("DefaultImage");
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("CacheFolder");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 9:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                userType.Activator = Activate_9_BusyIndicator;
                userType.AddMemberName("IsRunning");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 10:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 11:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 12:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                userType.Activator = Activate_12_SheetImage;
                userType.AddMemberName("SheetRows");
                userType.AddMemberName("SheetColumns");
                userType.AddMemberName("KeyFrame");
                userType.AddMemberName("Interval");
                userType.AddMemberName("Source");
                userType.AddMemberName("Stretch");
                userType.AddMemberName("IsRunning");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 13:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 14:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 15:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                userType.Activator = Activate_15_RoundImage;
                userType.AddMemberName("Source");
                userType.AddMemberName("StrokeThickness");
                userType.AddMemberName("Stretch");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 16:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.Primitives.ToggleButton"));
                userType.Activator = Activate_16_TemplateToggleButton;
                userType.AddMemberName("CheckedDataTemplate");
                userType.AddMemberName("UnCheckedDataTemplate");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 17:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 18:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 19:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                userType.Activator = Activate_19_PanelItem;
                userType.AddMemberName("IsSelected");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 20:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Calnotec.Controls.TemplatedItemsControl`1<Calnotec.Controls.PanelItem>"));
                userType.Activator = Activate_20_PanelControl;
                userType.AddMemberName("SelectedIndex");
                userType.AddMemberName("SelectedItem");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 21:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.ItemsControl"));
                userType.Activator = Activate_21_TemplatedItemsControl;
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 22:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 23:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.Button"));
                userType.Activator = Activate_23_ManualToggleButton;
                userType.AddMemberName("IsChecked");
                userType.AddMemberName("CheckedTemplate");
                userType.AddMemberName("UncheckedTemplate");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 24:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            
            case 25:
                userType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType(this,typeName,type,GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                userType.Activator = Activate_25_GifImage;
                userType.AddMemberName("Source");
                userType.AddMemberName("ImageSource");
                userType.AddMemberName("DefaultImageUri");
                userType.AddMemberName("CacheFolder");
                userType.SetIsLocalType();
                xamlType=userType;
                break;
            
            case 26:
                xamlType = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;
            }
            return xamlType;
        }
        
        private object get_0_CacheableImage_FaildImage(object instance)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            return that.FaildImage;
        }
        private void set_0_CacheableImage_FaildImage(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            that.FaildImage = (global::System.Uri)Value;
        }
        
        private object get_1_CacheableImage_DefaultImage(object instance)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            return that.DefaultImage;
        }
        private void set_1_CacheableImage_DefaultImage(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            that.DefaultImage = (global::System.Uri)Value;
        }
        
        private object get_2_CacheableImage_ImageSource(object instance)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            return that.ImageSource;
        }
        private void set_2_CacheableImage_ImageSource(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            that.ImageSource = (string)Value;
        }
        
        private object get_3_CacheableImage_CacheFolder(object instance)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            return that.CacheFolder;
        }
        private void set_3_CacheableImage_CacheFolder(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            that.CacheFolder = (string)Value;
        }
        
        private object get_4_CacheableImage_Stretch(object instance)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            return that.Stretch;
        }
        private void set_4_CacheableImage_Stretch(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage that = (global::Calnotec.Controls.CacheableImage)instance;
            that.Stretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }
        
        private object get_5_CacheableImage2_Stretch(object instance)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            return that.Stretch;
        }
        private void set_5_CacheableImage2_Stretch(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            that.Stretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }
        
        private object get_6_CacheableImage2_ImageWidth(object instance)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            return that.ImageWidth;
        }
        private void set_6_CacheableImage2_ImageWidth(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            that.ImageWidth = (double)Value;
        }
        
        private object get_7_CacheableImage2_ImageSource(object instance)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            return that.ImageSource;
        }
        private void set_7_CacheableImage2_ImageSource(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            that.ImageSource = (string)Value;
        }
        
        private object get_8_CacheableImage2_CacheFolder(object instance)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            return that.CacheFolder;
        }
        private void set_8_CacheableImage2_CacheFolder(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            that.CacheFolder = (string)Value;
        }
        
        private object get_9_CacheableImage2_FaildImage(object instance)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            return that.FaildImage;
        }
        private void set_9_CacheableImage2_FaildImage(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            that.FaildImage = (global::System.Uri)Value;
        }
        
        private object get_10_CacheableImage2_DefaultImage(object instance)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            return that.DefaultImage;
        }
        private void set_10_CacheableImage2_DefaultImage(object instance, object Value)
        {
            global::Calnotec.Controls.CacheableImage2 that = (global::Calnotec.Controls.CacheableImage2)instance;
            that.DefaultImage = (global::System.Uri)Value;
        }
        
        private object get_11_PanAndZoomImage_FaildImage(object instance)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            return that.FaildImage;
        }
        private void set_11_PanAndZoomImage_FaildImage(object instance, object Value)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            that.FaildImage = (global::System.Uri)Value;
        }
        
        private object get_12_PanAndZoomImage_DefaultImage(object instance)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            return that.DefaultImage;
        }
        private void set_12_PanAndZoomImage_DefaultImage(object instance, object Value)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            that.DefaultImage = (global::System.Uri)Value;
        }
        
        private object get_13_PanAndZoomImage_ImageSource(object instance)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            return that.ImageSource;
        }
        private void set_13_PanAndZoomImage_ImageSource(object instance, object Value)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            that.ImageSource = (string)Value;
        }
        
        private object get_14_PanAndZoomImage_CacheFolder(object instance)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            return that.CacheFolder;
        }
        private void set_14_PanAndZoomImage_CacheFolder(object instance, object Value)
        {
            global::Calnotec.Controls.PanAndZoomImage that = (global::Calnotec.Controls.PanAndZoomImage)instance;
            that.CacheFolder = (string)Value;
        }
        
        private object get_15_BusyIndicator_IsRunning(object instance)
        {
            global::Calnotec.Controls.BusyIndicator that = (global::Calnotec.Controls.BusyIndicator)instance;
            return that.IsRunning;
        }
        private void set_15_BusyIndicator_IsRunning(object instance, object Value)
        {
            global::Calnotec.Controls.BusyIndicator that = (global::Calnotec.Controls.BusyIndicator)instance;
            that.IsRunning = (bool)Value;
        }
        
        private object get_16_SheetImage_SheetRows(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.SheetRows;
        }
        private void set_16_SheetImage_SheetRows(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.SheetRows = (int)Value;
        }
        
        private object get_17_SheetImage_SheetColumns(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.SheetColumns;
        }
        private void set_17_SheetImage_SheetColumns(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.SheetColumns = (int)Value;
        }
        
        private object get_18_SheetImage_KeyFrame(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.KeyFrame;
        }
        private void set_18_SheetImage_KeyFrame(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.KeyFrame = (global::Windows.UI.Xaml.Media.Animation.KeyTime)Value;
        }
        
        private object get_19_SheetImage_Interval(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.Interval;
        }
        private void set_19_SheetImage_Interval(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.Interval = (global::Windows.UI.Xaml.Media.Animation.KeyTime)Value;
        }
        
        private object get_20_SheetImage_Source(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.Source;
        }
        private void set_20_SheetImage_Source(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.Source = (global::System.Uri)Value;
        }
        
        private object get_21_SheetImage_Stretch(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.Stretch;
        }
        private void set_21_SheetImage_Stretch(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.Stretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }
        
        private object get_22_SheetImage_IsRunning(object instance)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            return that.IsRunning;
        }
        private void set_22_SheetImage_IsRunning(object instance, object Value)
        {
            global::Calnotec.Controls.SheetImage that = (global::Calnotec.Controls.SheetImage)instance;
            that.IsRunning = (bool)Value;
        }
        
        private object get_23_RoundImage_Source(object instance)
        {
            global::Calnotec.Controls.RoundImage that = (global::Calnotec.Controls.RoundImage)instance;
            return that.Source;
        }
        private void set_23_RoundImage_Source(object instance, object Value)
        {
            global::Calnotec.Controls.RoundImage that = (global::Calnotec.Controls.RoundImage)instance;
            that.Source = (global::System.Uri)Value;
        }
        
        private object get_24_RoundImage_StrokeThickness(object instance)
        {
            global::Calnotec.Controls.RoundImage that = (global::Calnotec.Controls.RoundImage)instance;
            return that.StrokeThickness;
        }
        private void set_24_RoundImage_StrokeThickness(object instance, object Value)
        {
            global::Calnotec.Controls.RoundImage that = (global::Calnotec.Controls.RoundImage)instance;
            that.StrokeThickness = (double)Value;
        }
        
        private object get_25_RoundImage_Stretch(object instance)
        {
            global::Calnotec.Controls.RoundImage that = (global::Calnotec.Controls.RoundImage)instance;
            return that.Stretch;
        }
        private void set_25_RoundImage_Stretch(object instance, object Value)
        {
            global::Calnotec.Controls.RoundImage that = (global::Calnotec.Controls.RoundImage)instance;
            that.Stretch = (global::Windows.UI.Xaml.Media.Stretch)Value;
        }
        
        private object get_26_TemplateToggleButton_CheckedDataTemplate(object instance)
        {
            global::Calnotec.Controls.TemplateToggleButton that = (global::Calnotec.Controls.TemplateToggleButton)instance;
            return that.CheckedDataTemplate;
        }
        private void set_26_TemplateToggleButton_CheckedDataTemplate(object instance, object Value)
        {
            global::Calnotec.Controls.TemplateToggleButton that = (global::Calnotec.Controls.TemplateToggleButton)instance;
            that.CheckedDataTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        
        private object get_27_TemplateToggleButton_UnCheckedDataTemplate(object instance)
        {
            global::Calnotec.Controls.TemplateToggleButton that = (global::Calnotec.Controls.TemplateToggleButton)instance;
            return that.UnCheckedDataTemplate;
        }
        private void set_27_TemplateToggleButton_UnCheckedDataTemplate(object instance, object Value)
        {
            global::Calnotec.Controls.TemplateToggleButton that = (global::Calnotec.Controls.TemplateToggleButton)instance;
            that.UnCheckedDataTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        
        private object get_28_PanelItem_IsSelected(object instance)
        {
            global::Calnotec.Controls.PanelItem that = (global::Calnotec.Controls.PanelItem)instance;
            return that.IsSelected;
        }
        private void set_28_PanelItem_IsSelected(object instance, object Value)
        {
            global::Calnotec.Controls.PanelItem that = (global::Calnotec.Controls.PanelItem)instance;
            that.IsSelected = (bool)Value;
        }
        
        private object get_29_PanelControl_SelectedIndex(object instance)
        {
            global::Calnotec.Controls.PanelControl that = (global::Calnotec.Controls.PanelControl)instance;
            return that.SelectedIndex;
        }
        private void set_29_PanelControl_SelectedIndex(object instance, object Value)
        {
            global::Calnotec.Controls.PanelControl that = (global::Calnotec.Controls.PanelControl)instance;
            that.SelectedIndex = (int)Value;
        }
        
        private object get_30_PanelControl_SelectedItem(object instance)
        {
            global::Calnotec.Controls.PanelControl that = (global::Calnotec.Controls.PanelControl)instance;
            return that.SelectedItem;
        }
        private void set_30_PanelControl_SelectedItem(object instance, object Value)
        {
            global::Calnotec.Controls.PanelControl that = (global::Calnotec.Controls.PanelControl)instance;
            that.SelectedItem = (object)Value;
        }
        
        private object get_31_ManualToggleButton_IsChecked(object instance)
        {
            global::Calnotec.Controls.ManualToggleButton that = (global::Calnotec.Controls.ManualToggleButton)instance;
            return that.IsChecked;
        }
        private void set_31_ManualToggleButton_IsChecked(object instance, object Value)
        {
            global::Calnotec.Controls.ManualToggleButton that = (global::Calnotec.Controls.ManualToggleButton)instance;
            that.IsChecked = (bool)Value;
        }
        
        private object get_32_ManualToggleButton_CheckedTemplate(object instance)
        {
            global::Calnotec.Controls.ManualToggleButton that = (global::Calnotec.Controls.ManualToggleButton)instance;
            return that.CheckedTemplate;
        }
        private void set_32_ManualToggleButton_CheckedTemplate(object instance, object Value)
        {
            global::Calnotec.Controls.ManualToggleButton that = (global::Calnotec.Controls.ManualToggleButton)instance;
            that.CheckedTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        
        private object get_33_ManualToggleButton_UncheckedTemplate(object instance)
        {
            global::Calnotec.Controls.ManualToggleButton that = (global::Calnotec.Controls.ManualToggleButton)instance;
            return that.UncheckedTemplate;
        }
        private void set_33_ManualToggleButton_UncheckedTemplate(object instance, object Value)
        {
            global::Calnotec.Controls.ManualToggleButton that = (global::Calnotec.Controls.ManualToggleButton)instance;
            that.UncheckedTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        
        private object get_34_GifImage_Source(object instance)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            return that.Source;
        }
        private void set_34_GifImage_Source(object instance, object Value)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            that.Source = (global::System.Uri)Value;
        }
        
        private object get_35_GifImage_ImageSource(object instance)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            return that.ImageSource;
        }
        private void set_35_GifImage_ImageSource(object instance, object Value)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            that.ImageSource = (string)Value;
        }
        
        private object get_36_GifImage_DefaultImageUri(object instance)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            return that.DefaultImageUri;
        }
        private void set_36_GifImage_DefaultImageUri(object instance, object Value)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            that.DefaultImageUri = (global::System.Uri)Value;
        }
        
        private object get_37_GifImage_CacheFolder(object instance)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            return that.CacheFolder;
        }
        private void set_37_GifImage_CacheFolder(object instance, object Value)
        {
            global::Calnotec.Controls.GifImage that = (global::Calnotec.Controls.GifImage)instance;
            that.CacheFolder = (string)Value;
        }
        
        private global::Windows.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember xamlMember = null;
            global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType userType;
            
            switch (longMemberName)
            {
            
            case "Calnotec.Controls.CacheableImage.FaildImage":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"FaildImage","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_0_CacheableImage_FaildImage;
                xamlMember.Setter = set_0_CacheableImage_FaildImage;
                break;

            case "Calnotec.Controls.CacheableImage.DefaultImage":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"DefaultImage","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_1_CacheableImage_DefaultImage;
                xamlMember.Setter = set_1_CacheableImage_DefaultImage;
                break;

            case "Calnotec.Controls.CacheableImage.ImageSource":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"ImageSource","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_2_CacheableImage_ImageSource;
                xamlMember.Setter = set_2_CacheableImage_ImageSource;
                break;

            case "Calnotec.Controls.CacheableImage.CacheFolder":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"CacheFolder","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_3_CacheableImage_CacheFolder;
                xamlMember.Setter = set_3_CacheableImage_CacheFolder;
                break;

            case "Calnotec.Controls.CacheableImage.Stretch":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Stretch","Windows.UI.Xaml.Media.Stretch");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_4_CacheableImage_Stretch;
                xamlMember.Setter = set_4_CacheableImage_Stretch;
                break;

            case "Calnotec.Controls.CacheableImage2.Stretch":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage2");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Stretch","Windows.UI.Xaml.Media.Stretch");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_5_CacheableImage2_Stretch;
                xamlMember.Setter = set_5_CacheableImage2_Stretch;
                break;

            case "Calnotec.Controls.CacheableImage2.ImageWidth":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage2");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"ImageWidth","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_6_CacheableImage2_ImageWidth;
                xamlMember.Setter = set_6_CacheableImage2_ImageWidth;
                break;

            case "Calnotec.Controls.CacheableImage2.ImageSource":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage2");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"ImageSource","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_7_CacheableImage2_ImageSource;
                xamlMember.Setter = set_7_CacheableImage2_ImageSource;
                break;

            case "Calnotec.Controls.CacheableImage2.CacheFolder":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage2");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"CacheFolder","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_8_CacheableImage2_CacheFolder;
                xamlMember.Setter = set_8_CacheableImage2_CacheFolder;
                break;

            case "Calnotec.Controls.CacheableImage2.FaildImage":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage2");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"FaildImage","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_9_CacheableImage2_FaildImage;
                xamlMember.Setter = set_9_CacheableImage2_FaildImage;
                break;

            case "Calnotec.Controls.CacheableImage2.DefaultImage":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.CacheableImage2");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"DefaultImage","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_10_CacheableImage2_DefaultImage;
                xamlMember.Setter = set_10_CacheableImage2_DefaultImage;
                break;

            case "Calnotec.Controls.PanAndZoomImage.FaildImage":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanAndZoomImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"FaildImage","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_11_PanAndZoomImage_FaildImage;
                xamlMember.Setter = set_11_PanAndZoomImage_FaildImage;
                break;

            case "Calnotec.Controls.PanAndZoomImage.DefaultImage":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanAndZoomImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"DefaultImage","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_12_PanAndZoomImage_DefaultImage;
                xamlMember.Setter = set_12_PanAndZoomImage_DefaultImage;
                break;

            case "Calnotec.Controls.PanAndZoomImage.ImageSource":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanAndZoomImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"ImageSource","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_13_PanAndZoomImage_ImageSource;
                xamlMember.Setter = set_13_PanAndZoomImage_ImageSource;
                break;

            case "Calnotec.Controls.PanAndZoomImage.CacheFolder":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanAndZoomImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"CacheFolder","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_14_PanAndZoomImage_CacheFolder;
                xamlMember.Setter = set_14_PanAndZoomImage_CacheFolder;
                break;

            case "Calnotec.Controls.BusyIndicator.IsRunning":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.BusyIndicator");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"IsRunning","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_15_BusyIndicator_IsRunning;
                xamlMember.Setter = set_15_BusyIndicator_IsRunning;
                break;

            case "Calnotec.Controls.SheetImage.SheetRows":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"SheetRows","Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_16_SheetImage_SheetRows;
                xamlMember.Setter = set_16_SheetImage_SheetRows;
                break;

            case "Calnotec.Controls.SheetImage.SheetColumns":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"SheetColumns","Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_17_SheetImage_SheetColumns;
                xamlMember.Setter = set_17_SheetImage_SheetColumns;
                break;

            case "Calnotec.Controls.SheetImage.KeyFrame":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"KeyFrame","Windows.UI.Xaml.Media.Animation.KeyTime");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_18_SheetImage_KeyFrame;
                xamlMember.Setter = set_18_SheetImage_KeyFrame;
                break;

            case "Calnotec.Controls.SheetImage.Interval":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Interval","Windows.UI.Xaml.Media.Animation.KeyTime");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_19_SheetImage_Interval;
                xamlMember.Setter = set_19_SheetImage_Interval;
                break;

            case "Calnotec.Controls.SheetImage.Source":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Source","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_20_SheetImage_Source;
                xamlMember.Setter = set_20_SheetImage_Source;
                break;

            case "Calnotec.Controls.SheetImage.Stretch":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Stretch","Windows.UI.Xaml.Media.Stretch");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_21_SheetImage_Stretch;
                xamlMember.Setter = set_21_SheetImage_Stretch;
                break;

            case "Calnotec.Controls.SheetImage.IsRunning":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.SheetImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"IsRunning","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_22_SheetImage_IsRunning;
                xamlMember.Setter = set_22_SheetImage_IsRunning;
                break;

            case "Calnotec.Controls.RoundImage.Source":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.RoundImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Source","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_23_RoundImage_Source;
                xamlMember.Setter = set_23_RoundImage_Source;
                break;

            case "Calnotec.Controls.RoundImage.StrokeThickness":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.RoundImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"StrokeThickness","Double");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_24_RoundImage_StrokeThickness;
                xamlMember.Setter = set_24_RoundImage_StrokeThickness;
                break;

            case "Calnotec.Controls.RoundImage.Stretch":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.RoundImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Stretch","Windows.UI.Xaml.Media.Stretch");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_25_RoundImage_Stretch;
                xamlMember.Setter = set_25_RoundImage_Stretch;
                break;

            case "Calnotec.Controls.TemplateToggleButton.CheckedDataTemplate":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.TemplateToggleButton");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"CheckedDataTemplate","Windows.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_26_TemplateToggleButton_CheckedDataTemplate;
                xamlMember.Setter = set_26_TemplateToggleButton_CheckedDataTemplate;
                break;

            case "Calnotec.Controls.TemplateToggleButton.UnCheckedDataTemplate":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.TemplateToggleButton");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"UnCheckedDataTemplate","Windows.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_27_TemplateToggleButton_UnCheckedDataTemplate;
                xamlMember.Setter = set_27_TemplateToggleButton_UnCheckedDataTemplate;
                break;

            case "Calnotec.Controls.PanelItem.IsSelected":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanelItem");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"IsSelected","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_28_PanelItem_IsSelected;
                xamlMember.Setter = set_28_PanelItem_IsSelected;
                break;

            case "Calnotec.Controls.PanelControl.SelectedIndex":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanelControl");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"SelectedIndex","Int32");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_29_PanelControl_SelectedIndex;
                xamlMember.Setter = set_29_PanelControl_SelectedIndex;
                break;

            case "Calnotec.Controls.PanelControl.SelectedItem":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.PanelControl");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"SelectedItem","Object");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_30_PanelControl_SelectedItem;
                xamlMember.Setter = set_30_PanelControl_SelectedItem;
                break;

            case "Calnotec.Controls.ManualToggleButton.IsChecked":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.ManualToggleButton");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"IsChecked","Boolean");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_31_ManualToggleButton_IsChecked;
                xamlMember.Setter = set_31_ManualToggleButton_IsChecked;
                break;

            case "Calnotec.Controls.ManualToggleButton.CheckedTemplate":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.ManualToggleButton");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"CheckedTemplate","Windows.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_32_ManualToggleButton_CheckedTemplate;
                xamlMember.Setter = set_32_ManualToggleButton_CheckedTemplate;
                break;

            case "Calnotec.Controls.ManualToggleButton.UncheckedTemplate":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.ManualToggleButton");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"UncheckedTemplate","Windows.UI.Xaml.DataTemplate");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_33_ManualToggleButton_UncheckedTemplate;
                xamlMember.Setter = set_33_ManualToggleButton_UncheckedTemplate;
                break;

            case "Calnotec.Controls.GifImage.Source":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.GifImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"Source","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_34_GifImage_Source;
                xamlMember.Setter = set_34_GifImage_Source;
                break;

            case "Calnotec.Controls.GifImage.ImageSource":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.GifImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"ImageSource","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_35_GifImage_ImageSource;
                xamlMember.Setter = set_35_GifImage_ImageSource;
                break;

            case "Calnotec.Controls.GifImage.DefaultImageUri":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.GifImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"DefaultImageUri","System.Uri");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_36_GifImage_DefaultImageUri;
                xamlMember.Setter = set_36_GifImage_DefaultImageUri;
                break;

            case "Calnotec.Controls.GifImage.CacheFolder":
                userType = (global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Calnotec.Controls.GifImage");
                xamlMember = new global::Calnotec.Controls.Calnotec_Controls_WindowsPhone_XamlTypeInfo.XamlMember(this,"CacheFolder","String");
                xamlMember.SetIsDependencyProperty();
                xamlMember.Getter = get_37_GifImage_CacheFolder;
                xamlMember.Setter = set_37_GifImage_CacheFolder;
                break;
            }
            return xamlMember;
        }
    }
}
