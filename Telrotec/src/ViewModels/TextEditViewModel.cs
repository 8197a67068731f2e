/*
 * Holds a title, a type and editable text for a text editing view, and keeps the IDataService
 * passed to its constructor. Only Text raises change notifications, so bound views see its edits
 * as they happen.
 */
using Telrotec.Domain.Interface;
using System;

namespace Telrotec.ViewModels
{
    public class TextEditViewModel : ViewModelBase
    {


        private readonly IDataService dataService;

        public string Title { get; set; }
        public string Type { get; set; }

        private string text;

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                NotifyOfPropertyChange(() => Text);
            }
        }

        public TextEditViewModel(IDataService dataService)
        {
            this.dataService = dataService;
        }

        public void Ok()
        {
        }
    }
}
