using System;
using System.Data.Entity;
using System.IO;
using System.Xml.Serialization;
using DRANEREL.Application.File;
using DRANEREL.Application.Template;
using DRANEREL.DataAccess.Base;
using DRANEREL.Import.Entity;
using DRANEREL.Infrastructure.Entity;
using DRANEREL.Infrastructure.FileStore;

namespace ValvaVik.Server.Custom
{
    public class FileInterpreter
    {
        public string DataPlanName { private get; set; }
        private readonly IEntityRepository<Template> _templateRepository;
        private readonly FileProcessor _fileProcess;
        private readonly DbContextTransaction _transaction;
        private readonly double _offsetDepth;
        private readonly TemplateType? _templateType;
        private readonly IBlobStore _blobStore;
        private readonly Guid _lateralID;
        private readonly Filetype _fileType;

        public LASReader LReader { get; private set; }

        public FileInterpreter(Guid lateralID, FileProcessor file, double offsetDepth, Filetype fileType, IBlobStore blobStore, DbContextTransaction transaction = null)
        {
            _lateralID = lateralID;
            _fileType = fileType;
            _blobStore = blobStore;
            _transaction = transaction;

            _fileProcess = file;
            _offsetDepth = offsetDepth;
            _templateRepository = new DranerelRepository<Template> { DbContextTransaction = transaction };
        }

        public FileInterpreter(Guid lateralID, Filetype fileType, double offsetDepth = -1, DbContextTransaction transaction = null)
        {
            _lateralID = lateralID;
            _fileType = fileType;
            _transaction = transaction;
            _offsetDepth = offsetDepth;
        }

        public FileInterpreter(Guid lateralID, FileProcessor file, IBlobStore blobStore, double offsetDepth = -1, DbContextTransaction transaction = null)
        {
            if (file != null && file.TemplateID != null)
            {
                if (file.ChangeState != ChangeState.Unchanged)
                    new DranerelRepository<FileProcessor> { DbContextTransaction = transaction }.Save(file);

                var template = new DranerelRepository<Template> { DbContextTransaction = transaction }.FindById(file.TemplateID.Value);
                _templateType = template.TemplateType;
            }

            if (_templateType != null)
                switch ((TemplateType)_templateType)
                {
                    case TemplateType.StandardLAS:
                        _fileType = Filetype.LASFile;
                        break;
                    case TemplateType.CustomLAS:
                        _fileType = Filetype.LASFile;
                        break;
                    case TemplateType.SurveyTemplate:
                        _fileType = Filetype.SurveyFile;
                        break;
                    case TemplateType.SurveyLASTemplate:
                        _fileType = Filetype.SurveyLASFile;
                        break;
                    case TemplateType.PlanData:
                        _fileType = Filetype.PlanData;
                        break;
                }
            _lateralID = lateralID;
            _fileProcess = file;
            _transaction = transaction;
            _blobStore = blobStore;
            _offsetDepth = offsetDepth;
            _templateRepository = new DranerelRepository<Template> { DbContextTransaction = transaction };
        }

        public ImportResult ImportFile()
        {
            FileTemplate fileTemplate = null;
            if (_fileProcess.TemplateID != null)
            {
                Template t = _templateRepository.FindById(_fileProcess.TemplateID.Value);
                fileTemplate = GetFileTemplate(t);
            }
            return ImportFile(fileTemplate);
        }

        private ImportResult ImportFile(FileTemplate template)
        {
            using (var blobHandle = new BlobHelper(_blobStore, new DranerelRepository<FileProcessor>()).GetBlob(_fileProcess))
            {
                var fileInfo = blobHandle.GetAsLocalFile();
                return ImportFile(template, fileInfo);
            }
        }


        public ImportResult ImportFile(FileTemplate template, FileInfo localFile)
        {
            switch (_fileType)
            {
                case Filetype.LASFile:
                    return Import(LReader = new LASReader(_lateralID, template, _fileProcess, localFile, _transaction));
                case Filetype.SurveyFile:
                    return Import(new SurveyReader(_lateralID, template, _fileProcess, localFile, _offsetDepth, _transaction));
                case Filetype.PlanData:
                    return Import(new PlanDataReader(_lateralID, DataPlanName, template, _fileProcess, localFile, _transaction));
                case Filetype.SurveyLASFile:
                    return Import(new SurveyLASReader(_lateralID, template, _fileProcess, localFile, _offsetDepth, _transaction));
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private FileTemplate GetFileTemplate(Template template)
        {

            var xmlSerializer = new XmlSerializer(typeof(FileTemplate));
            string fileTemplate = new TemplateHelper(template).GetXmlStringFromTemplate();
            return (FileTemplate)xmlSerializer.Deserialize(new StringReader(fileTemplate));
        }

        private ImportResult Import(IFitsReader reader)
        {
            return reader.ImportFile();
        }

        public enum Filetype
        {
            LASFile,
            SurveyFile,
            SurveyLASFile,
            PlanData
        }
    }

    public class FileRow
    {
        public System.Collections.Generic.IEnumerable<RowElement> RowElements { get; set; }
        public RowType FileRowType { get; set; }
        public string SectionStart { get; set; }
        public string SectionEnd { get; set; }
        public bool RowInfoComplete { get; set; }

        public enum RowType
        {
            HeaderRow,
            DataRow,
        }
    }

    public class RowElement
    {
        private Type _valueType;
        public string ElementValue { get; set; }
        public RowElementType ElementType { get; set; }
        public string ElementID { get; set; }

        public Type ValueType
        {
            get
            {
                if (_valueType == null)
                {
                    if (ElementValue != null)
                    {
                        var isText = new System.Text.RegularExpressions.Regex(@"[^0-9]");
                        var isNumeric = new System.Text.RegularExpressions.Regex(@"(^([-]|[.]|[-.]|[0-9])[0-9]*[.]*[0-9]+$)|(^([-]|[0-9])[0-9]*$)");

                        if (isText.IsMatch(ElementValue))
                            _valueType = typeof(string);
                        if (isNumeric.IsMatch(ElementValue))
                            _valueType = typeof(double);
                    }
                }
                return _valueType;
            }
        }

        public string ElementName { get; set; }
        public int RowNumber { get; set; }

        public enum RowElementType
        {
            Delimiter,
            DataField
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class RowDefinition
    {
        private DataDelimiter[] dataDelimiterField;
        private DataElement[] dataElementField;
        private bool hasDelimiterField;

        [System.Xml.Serialization.XmlElementAttribute("DataDelimiter", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataDelimiter[] DataDelimiter
        {
            get
            {
                return this.dataDelimiterField;
            }
            set
            {
                this.dataDelimiterField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DataElement", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataElement[] DataElement
        {
            get
            {
                return this.dataElementField;
            }
            set
            {
                this.dataElementField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool hasDelimiter
        {
            get
            {
                return this.hasDelimiterField;
            }
            set
            {
                this.hasDelimiterField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DataDelimiter
    {
        private bool startsRowField;
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool startsRow
        {
            get
            {
                return this.startsRowField;
            }
            set
            {
                this.startsRowField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DataElement
    {
        private string fieldNameField;
        private string fieldIDField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldName
        {
            get
            {
                return this.fieldNameField;
            }
            set
            {
                this.fieldNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fieldID
        {
            get
            {
                return this.fieldIDField;
            }
            set
            {
                this.fieldIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class FileTemplate
    {
        private HeaderTemplate[] headerTemplateField;
        private DataTemplate[] dataTemplateField;
        private string fileTypeField;

        [System.Xml.Serialization.XmlElementAttribute("HeaderTemplate", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HeaderTemplate[] HeaderTemplate
        {
            get
            {
                return this.headerTemplateField;
            }
            set
            {
                this.headerTemplateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("DataTemplate", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DataTemplate[] DataTemplate
        {
            get
            {
                return this.dataTemplateField;
            }
            set
            {
                this.dataTemplateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fileType
        {
            get
            {
                return this.fileTypeField;
            }
            set
            {
                this.fileTypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class HeaderTemplate
    {
        private RowDefinition[] rowDefinitionField;
        private string headerStartField;
        private string headerEndField;
        private string headerDelimiterField;

        [System.Xml.Serialization.XmlElementAttribute("RowDefinition")]
        public RowDefinition[] RowDefinition
        {
            get
            {
                return this.rowDefinitionField;
            }
            set
            {
                this.rowDefinitionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string headerStart
        {
            get
            {
                return this.headerStartField;
            }
            set
            {
                this.headerStartField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string headerEnd
        {
            get
            {
                return this.headerEndField;
            }
            set
            {
                this.headerEndField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string headerDelimiter
        {
            get
            {
                return this.headerDelimiterField;
            }
            set
            {
                this.headerDelimiterField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class DataTemplate
    {
        private RowDefinition[] rowDefinitionField;
        private string dataStartField;
        private string dataEndField;
        private string dataDelimiterField;
        private bool ignoreLastRowField;

        [System.Xml.Serialization.XmlElementAttribute("RowDefinition")]
        public RowDefinition[] RowDefinition
        {
            get
            {
                return this.rowDefinitionField;
            }
            set
            {
                this.rowDefinitionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataStart
        {
            get
            {
                return this.dataStartField;
            }
            set
            {
                this.dataStartField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataEnd
        {
            get
            {
                return this.dataEndField;
            }
            set
            {
                this.dataEndField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string dataDelimiter
        {
            get
            {
                return this.dataDelimiterField;
            }
            set
            {
                this.dataDelimiterField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ignoreLastRow
        {
            get
            {
                return this.ignoreLastRowField;
            }
            set
            {
                this.ignoreLastRowField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class NewDataSet
    {
        private object[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("FileTemplate", typeof(FileTemplate))]
        [System.Xml.Serialization.XmlElementAttribute("RowDefinition", typeof(RowDefinition))]
        public object[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
}
