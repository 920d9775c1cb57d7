/*
 * Routes an element from the interface to the importer that matches its type string, either to
 * load its content into the drawing or to remove it. Insert and Delete share one mapping: "layout"
 * and "section" both go to SectionImport, while point cloud exports, vectorizer groups and mergers
 * each have their own importer. Any other type shows a "Not implemented" message box and does
 * nothing else.
 */
using TELRINEX.Common.Interface;
using TELRINEX.Common.Logs;
using System.Windows.Forms;

namespace ELNERIO.Clss._4CAD
{
    static class ObleRaCommandProcessor
    {
        internal static void Insert(LSEElement element)
        {
            switch (element.type)
            {
                // Matching is exact and case-sensitive, so "Section" falls through to the default
                // branch.
                case ("layout"):
                    SectionImport.Import(element);
                    break;
                case ("section"):
                    SectionImport.Import(element);
                    break;
                case ("cloudexport"):
                    PointCloudImport.Import(element);
                    break;
                case ("vectorizergroup"):
                    VectorizerImport.Import(element);
                    break;
                case ("merger"):
                    MergerImport.Import(element);
                    break;
                default:
                    MessageBox.Show("Not implemented", Application.ProductName);
                    break;
            }
        }

        /// <summary>
        /// Must stay in step with Insert so that anything that can be inserted can also be removed.
        /// </summary>
        internal static void Delete(LSEElement element)
        {
            switch (element.type)
            {
                case ("layout"):
                    SectionImport.Delete(element);
                    break;
                case ("section"):
                    SectionImport.Delete(element);
                    break;
                case ("cloudexport"):
                    PointCloudImport.Delete(element);
                    break;
                case ("vectorizergroup"):
                    VectorizerImport.Delete(element);
                    break;
                case ("merger"):
                    MergerImport.Delete(element);
                    break;
                default:
                    MessageBox.Show("Not implemented", Application.ProductName);
                    break;
            }
        }
    }
}
