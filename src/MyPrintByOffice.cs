/*
 * Prints a Word document through Office automation. It starts a Word instance, creates a new
 * document from the given file, and prints it with every PrintOut argument left as Missing. In all
 * cases it then closes the document without saving and quits Word.
 */
using System;
using Microsoft.Office;
using Microsoft.Office.Interop;

using Word = Microsoft.Office.Interop.Word;
using System.Reflection;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LorvaTia
{
  public static  class myPrintByOffice
    {
        //调用word类，将word文档打印出来
        //word             
        public static void byDoc(string sPath)
        {
            #region 打印word
            Word.Application NewDocExcel = null;
            Word.Document NewDoc = null;
            // Missing.Value fills each optional COM parameter that is left at Word's default.
            object missing = System.Reflection.Missing.Value;
            object filename = sPath;

            try
            {
                //Create the Word Application object
                NewDocExcel = new Word.Application();
                // The path is passed as the template argument of Documents.Add, so Word prints a
                // new unsaved document based on the file and does not edit the file itself.
                NewDoc = NewDocExcel.Documents.Add(ref filename, ref missing, ref missing, ref missing);
                NewDoc.PrintOut(ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing);
                //打开指定的word 并打印
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception that carries only the original message.
                throw new Exception(ex.Message);
            }
            finally
            {
                // The finally block runs after failures too, so Word is closed even when printing
                // throws. The casts to _Document and _Application pick the Close and Quit methods
                // over the events with the same names.
                object doNotSaveChanges = Word.WdSaveOptions.wdDoNotSaveChanges;
                //打印后不保存
                if (NewDoc != null)
                    ((Word._Document)(NewDoc)).Close(ref doNotSaveChanges, ref missing, ref missing);
                if (NewDocExcel != null)
                    ((Word._Application)(NewDocExcel)).Quit(ref missing, ref missing, ref missing);
            }
            #endregion
        }

        }
  }
