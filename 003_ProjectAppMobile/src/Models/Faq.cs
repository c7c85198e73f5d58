/*
 * Holds one FAQ entry, a question with its answer, as a bindable object so that views can bind to
 * it. Each of its four values is a static BindableProperty that a matching CLR property reads and
 * writes through GetValue and SetValue.
 */
using System;
using Xamarin.Forms;

namespace Project.App.Mobile.Models
{
    public class Faq : BindableObject
    {
        /// <summary>
        /// As in the other models, each property defaults to two-way binding, so edits made in a
        /// bound control flow back into this entry.
        /// </summary>
        public static readonly BindableProperty IdProperty = BindableProperty.Create(
            nameof(Id),
            typeof(int),
            typeof(Faq),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty QuestionProperty = BindableProperty.Create(
            nameof(Question),
            typeof(string),
            typeof(Faq),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty AnswerProperty = BindableProperty.Create(
            nameof(Answer),
            typeof(string),
            typeof(Faq),
            null,
            BindingMode.TwoWay);
        public static readonly BindableProperty CreateTimeProperty = BindableProperty.Create(
            nameof(CreateTime),
            typeof(DateTime),
            typeof(Faq),
            null,
            BindingMode.TwoWay);


        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }
        /// <summary>
        /// Question and Answer are plain strings, and no code here checks them for null or empty
        /// text before a view shows them.
        /// </summary>
        public string Question
        {
            get { return (string)GetValue(QuestionProperty); }
            set { SetValue(QuestionProperty, value); }
        }
        public string Answer
        {
            get { return (string)GetValue(AnswerProperty); }
            set { SetValue(AnswerProperty, value); }
        }
        public DateTime CreateTime
        {
            get { return (DateTime)GetValue(CreateTimeProperty); }
            set { SetValue(CreateTimeProperty, value); }
        }
    }
}
