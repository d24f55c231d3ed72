using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using EmberLib.Glow;
using EmberPlus.Core;

namespace TruckManagerPlugin.Common.Model
{
    /// <summary>
    /// The truck manager settings exchanged with the Ember+ consumers: one element per property,
    /// named as the property, its value as invariant text.
    /// </summary>
    public class MainModel
    {
        public bool OnLine { get; set; }

        public int ClipDestinationPage { get; set; }

        public int ClipDestinationBank { get; set; }

        public int PlaylistDestinationPage { get; set; }

        public int PlaylistDestinationBank { get; set; }

        public int AttachServerId { get; set; }

        public string AttachServerIp { get; set; }

        public string AttachServerName { get; set; }

        public int AttachRemoteId { get; set; }

        public bool AddKeywordsOnClip { get; set; }

        public bool AddKeywordsOnMark { get; set; }

        public bool AutoClipIsCustom { get; set; }

        public string AutoClipContent { get; set; }

        public bool AutoLoadOnPGM { get; set; }

        /// <summary>The name of a TransitionTypes member.</summary>
        public string Transitions { get; set; }

        public int TranDurSecond { get; set; }

        public int TranDurFrame { get; set; }

        public static GlowContainer ConvertToEmberData(MainModel mainModel)
        {
            if (mainModel == null)
            {
                return null;
            }

            var glow = new GlowContainer();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(typeof(MainModel)))
            {
                glow.Elements.Add(new Element(property.Name,
                    property.Converter.ConvertToInvariantString(property.GetValue(mainModel))));
            }
            return glow;
        }

        /// <summary>
        /// Elements of other names are skipped; a value that does not convert throws.
        /// </summary>
        public static MainModel ConvertToModel(List<Element> elementlist)
        {
            var mainModel = new MainModel();
            var properties = TypeDescriptor.GetProperties(typeof(MainModel));
            foreach (var element in elementlist)
            {
                var property = properties.Find(element.Identifier, false);
                if (property != null)
                {
                    property.SetValue(mainModel, property.Converter.ConvertFromInvariantString(element.Value));
                }
            }
            return mainModel;
        }
    }
}
