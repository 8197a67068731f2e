/*
 * Builds the header line of a moment feed entry from a Fragment. The text depends on the
 * fragment's Type and, for recommendations, on whether the fragment refers to a Ting, a topic or
 * an article, along with the number of recommending users. Only the "header" parameter produces
 * text; non-Fragment values and other parameters give null.
 */
using System;
using System.Linq;
using Telrotec.Domain.Models;
using Windows.UI.Xaml.Data;

namespace Telrotec.Converter
{
   public class MomentTextConverter : IValueConverter
   {
       public object Convert(object value, Type targetType, object parameter, string language)
       {
           var fragment = value as Fragment;
           if (fragment != null)
           {
               // The parameter must be non-null whenever the value is a Fragment.
               var type = parameter.ToString();
               switch (type)
               {
                   case "header":
                       switch (fragment.Type)
                       {
                           case 2:
                               return "更新了碎片";
                           case 5:
                               // The checks run in order: a Ting id wins over CType 24, and
                               // everything else counts as an article. With 3 entries in UserInfos
                               // the text is 等3人推荐了Ting; with one entry it is the plain form.
                               if (!String.IsNullOrEmpty(fragment.TingContentId))
                               {
                                   return fragment.UserInfos.Count > 1 ? String.Format("等{0}人推荐了Ting", fragment.UserInfos.Count) : "推荐了Ting";
                               }
                               if (fragment.CType == 24)
                               {
                                   return fragment.UserInfos.Count > 1
                                    ? String.Format("等{0}人推荐了话题", fragment.UserInfos.Count)
                                    : "推荐了话题";
                               }
                               return fragment.UserInfos.Count > 1
                                   ? String.Format("等{0}人推荐了文章", fragment.UserInfos.Count)
                                   : "推荐了文章";
                           case 1:
                           case 15:
                               return "写了篇文章";
                           case 17:
                               return "录制了Ting";
                           default:
                               // Unmapped types show their raw number, for example type=9, instead
                               // of failing.
                               return string.Format("type={0}",fragment.Type);
                   }
               }
           }
           return null;
       }

       public object ConvertBack(object value, Type targetType, object parameter, string language)
       {
           throw new NotImplementedException();
       }
   }
}
