/*
 * Carries one news entry as five string properties with no parsing or change events; Date is
 * stored as text exactly as assigned, so sorting or comparing by it follows string order, not
 * calendar order.
 */
using System;

namespace TALDETOR.DataModels
{
    public class NewsInfo
    {
        private string id;

        public string ID
        {
            get { return id; }
            set { id = value; }
        }
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string content;

        public string Content
        {
            get { return content; }
            set { content = value; }
        }
        private string date;

        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }


    }
}
