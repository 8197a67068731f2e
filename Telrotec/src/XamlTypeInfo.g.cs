#pragma warning disable 436
namespace Telrotec
{
    namespace Telrotec_XamlTypeInfo
    {
        partial class XamlTypeInfoProvider
        {
            private global::Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
            {
                XamlSystemBaseType xamlType = null;
                XamlUserType userType;
                string typeName = _typeNameTable[typeIndex];
                global::System.Type type = _typeTable[typeIndex];
                switch (typeIndex)
                {
                    case 0:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Application"));
                        xamlType = userType;
                        break;
                    case 1:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 2:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_2_ScreenInfoManager);
                        userType.AddMemberName("MinAppBar");
                        userType.AddMemberName("AppBar");
                        userType.AddMemberName("ScreenWidth");
                        userType.AddMemberName("MidScreenWidth");
                        userType.AddMemberName("AdWidth");
                        userType.AddMemberName("AdHeight");
                        xamlType = userType;
                        break;
                    case 3:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 4:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 5:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_5_BooleanConverter);
                        xamlType = userType;
                        break;
                    case 6:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_6_VisibilityConverter);
                        xamlType = userType;
                        break;
                    case 7:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_7_CommonConverter);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 8:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_8_MultipleConverter);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 9:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_9_GlobalResource);
                        userType.AddMemberName("MainHeaderList");
                        userType.AddMemberName("MainHeaderIcons");
                        userType.AddMemberName("MainMeItem");
                        userType.AddMemberName("TingTabItems");
                        userType.AddMemberName("ReadTabItems");
                        userType.AddMemberName("MainDiscoverItems");
                        userType.AddMemberName("SocialItems");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 10:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.CollectionAdd = new AddToCollection(VectorAdd_10_List);
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 11:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 12:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.CollectionAdd = new AddToCollection(VectorAdd_12_List);
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 13:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_13_IconHeaderItem);
                        userType.AddMemberName("SelectedIconUri");
                        userType.AddMemberName("UnSelectedIconUri");
                        userType.AddMemberName("Title");
                        userType.AddMemberName("Value");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 14:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Calnotec.Common.Storage.AppSettingContainer"));
                        userType.Activator = new Activator(Activate_14_UserInfoManager);
                        userType.AddMemberName("User");
                        userType.AddMemberName("IsLog");
                        userType.AddMemberName("WeiboToken");
                        userType.AddMemberName("DoubanToken");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 15:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Caliburn.Micro.PropertyChangedBase"));
                        xamlType = userType;
                        break;
                    case 16:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_16_PropertyChangedBase);
                        userType.AddMemberName("IsNotifying");
                        xamlType = userType;
                        break;
                    case 17:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 18:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 19:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 20:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Caliburn.Micro.PropertyChangedBase"));
                        userType.Activator = new Activator(Activate_20_CommonEventManager);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 21:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_21_GlobalSettingManager);
                        userType.AddMemberName("IsNightMode");
                        userType.AddMemberName("IsPlayerCloseOnExist");
                        userType.AddMemberName("ArticleFontSize");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 22:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                        userType.Activator = new Activator(Activate_22_AdControl);
                        userType.AddMemberName("AdUnitId");
                        userType.AddMemberName("ApplicationId");
                        userType.AddMemberName("IsAutoCollapseEnabled");
                        userType.AddMemberName("IsAutoRefreshEnabled");
                        userType.AddMemberName("IsBackgroundTransparent");
                        userType.AddMemberName("Keywords");
                        userType.AddMemberName("Latitude");
                        userType.AddMemberName("Longitude");
                        userType.AddMemberName("CountryOrRegion");
                        userType.AddMemberName("PostalCode");
                        userType.AddMemberName("AutoRefreshIntervalInSeconds");
                        userType.AddMemberName("IsEngaged");
                        userType.AddMemberName("IsSuspended");
                        userType.AddMemberName("HasAd");
                        xamlType = userType;
                        break;
                    case 23:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 24:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 25:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_25_AdControl);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 26:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 27:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_27_CacheableImage);
                        userType.AddMemberName("ImageSource");
                        userType.AddMemberName("FaildImage");
                        userType.AddMemberName("DefaultImage");
                        userType.AddMemberName("CacheFolder");
                        userType.AddMemberName("Stretch");
                        xamlType = userType;
                        break;
                    case 28:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 29:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 30:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_30_AvatarControl);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 31:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_31_BlurredImage);
                        userType.AddMemberName("FaildImage");
                        userType.AddMemberName("DefaultImage");
                        userType.AddMemberName("ImageSource");
                        userType.AddMemberName("CacheFolder");
                        userType.AddMemberName("Stretch");
                        userType.AddMemberName("BlurredStrengh");
                        userType.AddMemberName("OverlayDirection");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 32:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 33:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.AddMemberName("TargetWithoutContext");
                        userType.AddMemberName("Target");
                        xamlType = userType;
                        break;
                    case 34:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 35:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.AddMemberName("Attach");
                        userType.AddMemberName("Handler");
                        xamlType = userType;
                        break;
                    case 36:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Button"));
                        userType.Activator = new Activator(Activate_36_IconButton);
                        userType.AddMemberName("IconHeight");
                        userType.AddMemberName("IconUri");
                        userType.AddMemberName("IconWidth");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 37:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 38:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 39:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_39_FragmentControl);
                        userType.AddMemberName("IsHideLike");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 40:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_40_PageContentControl);
                        userType.AddMemberName("Header");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 41:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_41_PageHeaderControl);
                        userType.AddMemberName("Title");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 42:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_42_PlayAlbumn);
                        userType.AddMemberName("ImageSource");
                        userType.AddMemberName("PlaceholdImageSource");
                        userType.AddMemberName("IsStop");
                        userType.AddMemberName("IsAnimate");
                        userType.AddMemberName("ImageWidth");
                        userType.AddMemberName("ImageHeight");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 43:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_43_RadioButtonList);
                        userType.AddMemberName("ItemsSource");
                        userType.AddMemberName("SelectedItem");
                        userType.AddMemberName("ItemTemplate");
                        userType.AddMemberName("SelectedIndex");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 44:
                        userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 45:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 46:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_46_SharePanelControl);
                        userType.AddMemberName("WindowManager");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 47:
                        userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 48:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_48_TingItemControl);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 49:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Button"));
                        userType.Activator = new Activator(Activate_49_ManualToggleButton);
                        userType.AddMemberName("IsChecked");
                        userType.AddMemberName("CheckedTemplate");
                        userType.AddMemberName("UncheckedTemplate");
                        xamlType = userType;
                        break;
                    case 50:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_50_UserItemControl);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 51:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_51_AnimatingTextBlock);
                        userType.AddMemberName("Interval");
                        userType.AddMemberName("InAnimation");
                        userType.AddMemberName("IdleAnimation");
                        userType.AddMemberName("OutAnimation");
                        userType.AddMemberName("Text");
                        userType.AddMemberName("PauseAfter");
                        userType.AddMemberName("PauseBefore");
                        xamlType = userType;
                        break;
                    case 52:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.AddMemberName("Delay");
                        userType.AddMemberName("Duration");
                        userType.AddMemberName("PauseBefore");
                        userType.AddMemberName("PauseAfter");
                        userType.AddMemberName("SpeedRatio");
                        userType.AddMemberName("RepeatCount");
                        userType.AddMemberName("RepeatDuration");
                        userType.AddMemberName("AutoReverse");
                        userType.AddMemberName("Forever");
                        userType.AddMemberName("OpacityFromZero");
                        xamlType = userType;
                        break;
                    case 53:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_53_WelcomeControl);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 54:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        userType.AddMemberName("NavigationHelper");
                        userType.AddMemberName("IsShowProgressIndicator");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 55:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 56:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 57:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_57_BlankPage1);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 58:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Control"));
                        userType.Activator = new Activator(Activate_58_GifImage);
                        userType.AddMemberName("Source");
                        userType.AddMemberName("ImageSource");
                        userType.AddMemberName("DefaultImageUri");
                        userType.AddMemberName("CacheFolder");
                        xamlType = userType;
                        break;
                    case 59:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_59_BlankPage2);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 60:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Page"));
                        userType.Activator = new Activator(Activate_60_BlankPage3);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 61:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_61_BlurView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 62:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.Activator = new Activator(Activate_62_Properties);
                        userType.AddMemberName("Html");
                        xamlType = userType;
                        break;
                    case 63:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_63_Html2XamlView);
                        userType.AddMemberName("Html");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 64:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Calnotec.Controls.TemplatedItemsControl`1<Calnotec.Controls.PanelItem>"));
                        userType.Activator = new Activator(Activate_64_PanelControl);
                        userType.AddMemberName("SelectedIndex");
                        userType.AddMemberName("SelectedItem");
                        xamlType = userType;
                        break;
                    case 65:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ItemsControl"));
                        userType.Activator = new Activator(Activate_65_TemplatedItemsControl);
                        xamlType = userType;
                        break;
                    case 66:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 67:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                        userType.Activator = new Activator(Activate_67_PanelItem);
                        userType.AddMemberName("IsSelected");
                        xamlType = userType;
                        break;
                    case 68:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_68_TestMainView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 69:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                        xamlType = userType;
                        break;
                    case 70:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        xamlType = userType;
                        break;
                    case 71:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                        userType.Activator = new Activator(Activate_71_ArticleDataTemplateSelector);
                        userType.AddMemberName("ImageTemplate");
                        userType.AddMemberName("LinkTemplate");
                        userType.AddMemberName("PreTemplate");
                        userType.AddMemberName("TextTemplate");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 72:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 73:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.FlipView"));
                        userType.Activator = new Activator(Activate_73_TabView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 74:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 75:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Primitives.ToggleButton"));
                        userType.Activator = new Activator(Activate_75_ImageToggleButton);
                        userType.AddMemberName("CheckedImageUri");
                        userType.AddMemberName("UncheckedImageUri");
                        userType.AddMemberName("ImageWidth");
                        userType.AddMemberName("ImageHeight");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 76:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 77:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Slider"));
                        userType.Activator = new Activator(Activate_77_ProcessSlider);
                        userType.AddMemberName("NewValue");
                        userType.AddMemberName("Manipulating");
                        userType.AddMemberName("Buffering");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 78:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 79:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_79_AnimationTrigger);
                        userType.AddMemberName("Idle");
                        userType.AddMemberName("Open");
                        userType.AddMemberName("Close");
                        xamlType = userType;
                        break;
                    case 80:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 81:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Brain.Animate.AnimationDefinition"));
                        userType.Activator = new Activator(Activate_81_TadaAnimation);
                        userType.AddMemberName("MinScale");
                        userType.AddMemberName("MaxScale");
                        xamlType = userType;
                        break;
                    case 82:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_82_AboutView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 83:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                        userType.Activator = new Activator(Activate_83_LoadMoreControl);
                        xamlType = userType;
                        break;
                    case 84:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_84_CollectionView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 85:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_85_CacheManagerView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 86:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_86_CameraCaptureView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 87:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.AddMemberName("Behaviors");
                        xamlType = userType;
                        break;
                    case 88:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObjectCollection"));
                        userType.CollectionAdd = new AddToCollection(VectorAdd_88_BehaviorCollection);
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 89:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 90:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.Activator = new Activator(Activate_90_EventTriggerBehavior);
                        userType.SetContentPropertyName("Microsoft.Xaml.Interactions.Core.EventTriggerBehavior.Actions");
                        userType.AddMemberName("Actions");
                        userType.AddMemberName("EventName");
                        userType.AddMemberName("SourceObject");
                        userType.AddMemberName("AssociatedObject");
                        xamlType = userType;
                        break;
                    case 91:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObjectCollection"));
                        userType.CollectionAdd = new AddToCollection(VectorAdd_91_ActionCollection);
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                        break;
                    case 92:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.Activator = new Activator(Activate_92_OpenFlyoutAction);
                        xamlType = userType;
                        break;
                    case 93:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_93_CommentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 94:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_94_FileExplorerView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 95:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.Activator = new Activator(Activate_95_UpdataChangeTextBoxBehavior);
                        userType.AddMemberName("AssociatedObject");
                        xamlType = userType;
                        break;
                    case 96:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_96_PublishCommentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 97:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_97_RecommendAppView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 98:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_98_SettingView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 99:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_99_TingTimerView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 100:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_100_WebViewView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 101:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_101_WelcomeView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 102:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_102_FragmentAddView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 103:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_103_FragmentListView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 104:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_104_GroupAddCommentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 105:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_105_GroupAddTopicView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 106:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_106_GroupDescView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 107:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_107_GroupDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 108:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_108_GroupHomeView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 109:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_109_GroupListView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 110:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_110_GroupTopicDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 111:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_111_GroupTopicView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 112:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_112_MyGroupView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 113:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_113_HotUserView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 114:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_114_LifeHomeView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 115:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.Activator = new Activator(Activate_115_UpdataChangePasswordBoxBehavior);
                        userType.AddMemberName("AssociatedObject");
                        xamlType = userType;
                        break;
                    case 116:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_116_LoginView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 117:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_117_MyCommentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 118:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_118_MyFansView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 119:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_119_MyLetterView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 120:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_120_MyNotificationView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 121:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_121_MyRecommendView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 122:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_122_ProfileEditView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 123:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_123_MomentTextConverter);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 124:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                        userType.Activator = new Activator(Activate_124_FeedDataTemplateSelector);
                        userType.AddMemberName("ArticleTemplate");
                        userType.AddMemberName("FragmentTemplate");
                        userType.AddMemberName("RecommendTopicTemplate");
                        userType.AddMemberName("RecommendTingTemplate");
                        userType.AddMemberName("RecommendArticleTemplate");
                        userType.AddMemberName("TingTemplate");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 125:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_125_MomentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 126:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_126_MyMessageView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 127:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_127_MyDraftView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 128:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_128_MyFavoriteView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 129:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_129_MyProfileView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 130:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_130_ArticleDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 131:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_131_HotArticleView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 132:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_132_ReadAlbumCommentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 133:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_133_ReadAlbumDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 134:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_134_ReadCategoryDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 135:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_135_WenjiDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 136:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_136_RegisteView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 137:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_137_SearchView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 138:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_138_PushNotificationTestView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 139:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_139_TextEditView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 140:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_140_TingChannelDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 141:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.Activator = new Activator(Activate_141_DownloadStateConverter);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 142:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_142_TingDownloadView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 143:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_143_TingRadioDetailView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 144:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.DependencyObject"));
                        userType.Activator = new Activator(Activate_144_OpenAppBarAction);
                        xamlType = userType;
                        break;
                    case 145:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_145_TingPlayerView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 146:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ListBox"));
                        userType.Activator = new Activator(Activate_146_TemplatedListBox);
                        userType.AddMemberName("SelectedTemplate");
                        xamlType = userType;
                        break;
                    case 147:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 148:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ContentControl"));
                        userType.Activator = new Activator(Activate_148_SheetImage);
                        userType.AddMemberName("Interval");
                        userType.AddMemberName("IsRunning");
                        userType.AddMemberName("KeyFrame");
                        userType.AddMemberName("SheetColumns");
                        userType.AddMemberName("SheetRows");
                        userType.AddMemberName("Source");
                        userType.AddMemberName("Stretch");
                        xamlType = userType;
                        break;
                    case 149:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 150:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                        userType.Activator = new Activator(Activate_150_SplitPanel);
                        userType.AddMemberName("Columns");
                        xamlType = userType;
                        break;
                    case 151:
                        xamlType = new XamlSystemBaseType(typeName, type);
                        break;
                    case 152:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_152_MainView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 153:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_153_UserArticleView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 154:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_154_UserFansView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 155:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_155_UserFavArticleView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 156:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_156_UserFavTingView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 157:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_157_UserFollowedView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 158:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_158_UserFragmentView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 159:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_159_UserProfileView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 160:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_160_UserTingView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 161:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_161_WriteEditView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 162:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                        userType.Activator = new Activator(Activate_162_WriteCategoryItemTemplateSelector);
                        userType.AddMemberName("CreateConentTemplate");
                        userType.AddMemberName("FeelingConentTemplate");
                        userType.AddMemberName("HeaderTemplate");
                        userType.AddMemberName("NoteBookConentTemplate");
                        userType.AddMemberName("OtherDataTemplate");
                        userType.AddMemberName("WordcardConentTemplate");
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 163:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_163_WriteHomeView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                    case 164:
                        userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Telrotec.Common.PageBase"));
                        userType.Activator = new Activator(Activate_164_WriteNewView);
                        userType.SetIsLocalType();
                        xamlType = userType;
                        break;
                }
                return xamlType;
            }
        }
    }
}
#pragma warning restore 436
