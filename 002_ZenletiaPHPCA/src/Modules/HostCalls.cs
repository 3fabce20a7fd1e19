using System;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.kni;
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;

namespace Zenletia.PHPCA.SpecialForms
{
    /// <summary>
    /// Host calls bound by IoModule that have no native class in NativeFunctionBindings.cs: each passes its
    /// arguments to the matching method of the RSObjects wrappers in 026 (Piramide.cs). Handles
    /// travel as integers, as with the natives beside them.
    /// </summary>
    [System.Serializable]
    public class HostGetProject : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 0)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            return ImportUtils.wrapObject(new global::RSObjects.Globals(0).GetProject()._GetProxy());
        }
    }

    [System.Serializable]
    public class HostUpdateStatus : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 1)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            new global::RSObjects.Globals(0).UpdateStatus(ImportUtils.unWrapAsString((Flowable)args.car));
            return Compound.nil;
        }
    }

    [System.Serializable]
    public class HostUpdateTotalProgress : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 1)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            new global::RSObjects.Globals(0).UpdateTotalProgress(ImportUtils.unWrapAsInt((Flowable)args.car));
            return Compound.nil;
        }
    }

    [System.Serializable]
    public class HostGetExitFlag : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 0)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            return ImportUtils.wrapObject(new global::RSObjects.Globals(0).RSGetExitFlag());
        }
    }

    /// <summary>
    /// beginerrormsg (0) and adderrormsgarg (1): one text argument, nil result.
    /// </summary>
    [System.Serializable]
    public class HostErrorMsgText : NativeClosureAtom
    {
        private int kind;
        public HostErrorMsgText(int kind) { this.kind = kind; }

        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 1)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            global::RSObjects.Globals host = new global::RSObjects.Globals(0);
            if(kind == 0) host.BeginErrorMsg(ImportUtils.unWrapAsString((Flowable)args.car));
            else host.AddErrorMsgArg(ImportUtils.unWrapAsString((Flowable)args.car));
            return Compound.nil;
        }
    }

    /// <summary>
    /// geterrormsg (0) gives the text built so far; enderrormsg (1) closes it and gives nil.
    /// </summary>
    [System.Serializable]
    public class HostErrorMsgNoArgs : NativeClosureAtom
    {
        private int kind;
        public HostErrorMsgNoArgs(int kind) { this.kind = kind; }

        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 0)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            global::RSObjects.Globals host = new global::RSObjects.Globals(0);
            if(kind == 0) return ImportUtils.wrapObject(host.GetErrorMsg());
            host.EndErrorMsg();
            return Compound.nil;
        }
    }

    [System.Serializable]
    public class HostUiGetString : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 2)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            return ImportUtils.wrapObject(new global::RSObjects.Globals(0).UIGetString(ImportUtils.unWrapAsString((Flowable)args.car), ImportUtils.unWrapAsInt((Flowable)(args.cdr.car))));
        }
    }

    /// <summary>
    /// uigetextstring (0) and uigetextstringnolink (1): index and key, text result.
    /// </summary>
    [System.Serializable]
    public class HostUiGetExtString : NativeClosureAtom
    {
        private int kind;
        public HostUiGetExtString(int kind) { this.kind = kind; }

        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 2)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            global::RSObjects.Globals host = new global::RSObjects.Globals(0);
            int index = ImportUtils.unWrapAsInt((Flowable)args.car);
            string key = ImportUtils.unWrapAsString((Flowable)(args.cdr.car));
            return ImportUtils.wrapObject(kind == 0 ? host.UIGetExtString(index, key) : host.UIGetExtStringNoLink(index, key));
        }
    }

    /// <summary>
    /// (crsmigrationlog-log log num message file class section).
    /// </summary>
    [System.Serializable]
    public class HostMigrationLogLog : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 6)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            Compound a = args;
            int log = ImportUtils.unWrapAsInt((Flowable)a.car); a = a.cdr;
            int num = ImportUtils.unWrapAsInt((Flowable)a.car); a = a.cdr;
            string text = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            string module = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            string function = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            new global::RSObjects.CRSMigrationLog(log).Log(num, text, module, function, ImportUtils.unWrapAsString((Flowable)a.car));
            return Compound.nil;
        }
    }

    /// <summary>
    /// (crsmigrationlog-logext log text file class section link).
    /// </summary>
    [System.Serializable]
    public class HostMigrationLogLogExt : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 6)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            Compound a = args;
            int log = ImportUtils.unWrapAsInt((Flowable)a.car); a = a.cdr;
            string text = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            string module = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            string function = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            string cls = ImportUtils.unWrapAsString((Flowable)a.car); a = a.cdr;
            new global::RSObjects.CRSMigrationLog(log).LogExt(text, module, function, cls, ImportUtils.unWrapAsString((Flowable)a.car));
            return Compound.nil;
        }
    }

    [System.Serializable]
    public class HostShowPerformanceStatus : NativeClosureAtom
    {
        public override void checkParameters(Compound comp)
        {
            if(comp.Length() != 2)
            throw new UnknownErrorException("Invalid number of parameters for the native method");
        }

        public override Flowable apply(Compound args, Flowable exp, Globals globals)
        {
            checkParameters(args);
            new global::RSObjects.CRSProjectInfo(ImportUtils.unWrapAsInt((Flowable)args.car)).ShowPerformanceStatus(ImportUtils.unWrapAsString((Flowable)(args.cdr.car)));
            return Compound.nil;
        }
    }
}
