/*
 * Groups word code entries under a name; the list is null until assigned.
 */
using System.Collections.Generic;

namespace FormSystem.Model.XML
{
    public class WordCodeGroupModel
    {
        public string GroupName { get; set; }
        public List<WordCodeModel> ListWordCodeModels { get; set; }
    }
}
