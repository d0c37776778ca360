using System;
using System.Collections.Generic;
using System.Globalization;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Bean;
using TELDANEX.AlnoRix.Capture.Proc.Interface.Utilities;
using Xunit;

namespace TELDANEX.AlnoRix.Capture.Tests.ProcInterface
{
    public class SettingsAndProfileTests : IDisposable
    {
        private readonly TestFolder folder = new TestFolder();

        public void Dispose()
        {
            folder.Dispose();
        }

        [Fact]
        public void ProfileIsSavedAndLoadedBack()
        {
            PSCSettings settings = folder.SaveSettings();
            DocumentTypeBean profile = new DocumentTypeBean(DocumentTypeBean.DRIVER_TYPE.TWAIN);
            profile.m_strDocumentTypeName = "Invoices";
            profile.m_strDocumentTypeXmlName = "Invoices.xml";

            Assert.True(DocumentTypeBeanManager.Instance.SaveDocumentSettings(profile, CommonFunc.CONFIG_MODE.ADD, ref settings, folder.Path));
            DocumentTypeBean loaded = DocumentTypeBeanManager.Instance.Load_DocumentTypeSettings("Invoices.xml", settings, folder.Path);

            Assert.Equal("Invoices", loaded.m_strDocumentTypeName);
        }

        [Fact]
        public void FileNameRuleIsSplitIntoItsItems()
        {
            bool editString = false;
            List<RuleOject> rules = CommonFunc.GetRulesValues("img<Page Counter>_<Creation Date - yyyy-MM-dd><EDITSTR><Nope", true, null, "B1", ref editString);

            Assert.Equal(new[] { RULES_TYPE.STRING, RULES_TYPE.PAGE_COUNTER, RULES_TYPE.STRING, RULES_TYPE.DATE, RULES_TYPE.EDIT_STRING, RULES_TYPE.STRING },
                rules.ConvertAll(r => r.rulesType).ToArray());
            Assert.Equal("yyyy-MM-dd", rules[3].rulesValueList[1]);
            Assert.Equal("<Nope", rules[5].rulesValueList[0]);
            Assert.True(editString);

            // The items as the profile wizard writes them into a file name.
            rules = CommonFunc.GetRulesValues("<Release Date - yyyyMMdd><Release Time (HHmmss-24hours)><System variables - TEMP><Field - F1><Document Separator Value><Multi-image Output Number>", true, null, "B1", ref editString);
            Assert.Equal(new[] { RULES_TYPE.DATE, RULES_TYPE.TIME, RULES_TYPE.ENVIRONMENT_VALUE, RULES_TYPE.META_DATA, RULES_TYPE.SEPARATOR, RULES_TYPE.MULTI_OUTPUT_NUMBER },
                rules.ConvertAll(r => r.rulesType).ToArray());
            Assert.Equal(new object[] { true, "TEMP" }, rules[2].rulesValueList);
            Assert.Equal("F1", rules[3].rulesValueList[0]);
        }

        [Fact]
        public void NumberFieldWithTheColumnsDecimalPlacesIsAccepted()
        {
            // As CheckFieldProperties checks a SharePoint number column with two decimal places.
            Field field = new Field();
            field.m_strFieldResult = "1.15";
            double number;

            Assert.Equal(CommonFunc.FIELD_PROPERTY_ERROR.NONE, CommonFunc.CheckIsDoubleValue(field, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, "2", out number));
            field.m_strFieldResult = "1.155";
            Assert.Equal(CommonFunc.FIELD_PROPERTY_ERROR.NUMBER, CommonFunc.CheckIsDoubleValue(field, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, "2", out number));
        }
    }
}
