/*
 * Runs a group of preprocessing closures for the Kablok runtime, and apply picks one of them by
 * closureid. Each closure first matches its argument list into a binding frame. When that match
 * succeeds, the body runs in the closure environment extended with that frame. Closure 4 maps
 * closure 5 over a list of source file names, and closure 5 loads, preprocesses and saves one file
 * inside a catch whose handler is closure 6. Closures 2, 1 and 0 match segment or block forms,
 * comment-marker forms and a typed-term guard, and closure 3 preprocesses one element. Lazy answer
 * streams resume through the labelled branches of call and ifmethod.
 */
using Zenletia.Kablok.Runtime.evaluator;
using Zenletia.Kablok.Runtime.evaluator.environments;
using Zenletia.Kablok.Runtime.evaluator.streams;
using Zenletia.Kablok.Runtime.exceptions;
using Zenletia.Kablok.Runtime.matcher;
using Zenletia.Kablok.Runtime.parser.sexpressions;
using Zenletia.Kablok.Runtime.parser.sexpressions.atoms;
using Zenletia.Kablok.Runtime.parser.sexpressions.compounds;
using Zenletia.Kablok.Runtime.utils;

namespace Zenletia.PHPCA
{
/// <summary>
/// The closure keeps one piece of its own state: closureid, which selects the argument matcher and
/// body in apply. Everything else comes from the environment handed to the base ClosureAtom.
/// </summary>
[System.Serializable()]
    public class MatchClosure : ClosureAtom
    {
        
        /// <summary>
        /// Supplies the branch values for conditionals built with ifinternalfunction. Each
        /// ifinternalfunction carries two labels (18/17 and 16/15), and one of them is resumed here
        /// depending on the tested value. Any other label yields null.
        /// </summary>
        public override Flowable ifmethod(int label , Environment env, Globals globals) 
        {
            Flowable returnvalue = null ;
            switch (label) {
                // Label 17 is the alternative of the CancelMigration test in RunSingleValueBody.
                // It simply yields TRUE, so nothing is thrown.
                case 17 : {
                     returnvalue = Globals.TRUE ;

                    break ;
                }
                // Label 18 is the other branch of the same test. It logs a message and rethrows
                // the caught value through RunCachedQuery.
                case 18 : {
                     returnvalue = this . RunCachedQuery ( env , globals ) ;

                    break ;
                }
                // Labels 15 and 16 are the two outcomes of the TypedP test in RunMatchQuery.
                // ApplyMatchResult treats FALSE as a failed match and anything else as success.
                case 15 : {
                     returnvalue = Globals.TRUE ;

                    break ;
                }
                case 16 : {
                     returnvalue = Globals.FALSE ;

                    break ;
                }
            }
            return returnvalue;
        }

        

        /// <summary>
        /// Argument matcher for closure 4. It needs exactly two arguments: for (a b), TailList is
        /// bound to a and SourceFileNames to b. Any other length returns the empty stream, and
        /// apply treats that as no match.
        /// </summary>
        public Flowable BindTwoParams (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( exp.Length ( ) ) == 2 ) ) 
            {

                cframe = cframe.addBinding ( new Binding ( MigrationSymbols.TailList , ( Flowable ) ( exp.car ) ) ) ;
                // Advances to the second argument. The car and cdr casts assume a proper list, and
                // the length check above guarantees one.
                exp = ( ( Compound ) ( exp.cdr ) ) ;
                cframe = cframe.addBinding ( new Binding ( MigrationSymbols.SourceFileNames , ( Flowable ) ( exp.car ) ) ) ;
                exp = ( ( Compound ) ( exp.cdr ) ) ;

                return cframe;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Body of closure 4, and each step is forced to completion before the next one starts.
        /// First the function bound to MapSegment runs a fresh closure 5 over every name in
        /// SourceFileNames. Then WorkingDirectory and ResolvePropertyConflictsRec are applied to
        /// the property table and the conflict list.
        /// </summary>
        public Flowable RunSetup (Environment env , Globals globals )
        {
            env.lookupVariable ( MigrationSymbols.MapSegment ).apply ( ( new MatchClosure(5, env , globals ) .crossCons ( env.lookupVariable ( MigrationSymbols.SourceFileNames ).crossCons ( ( Compound.nil ) ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            // Runs only after every file has been processed, so PropertyTable already holds
            // whatever the per-file passes added to it.
            env.lookupVariable ( MigrationSymbols.WorkingDirectory ).apply ( ( ( ( Sexp ) ( ResourceStrings.PropertiesTableLabel ) ) .crossCons ( env.lookupVariable ( MigrationSymbols.PropertyTable ).crossCons ( ( Compound.nil ) ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            env.lookupVariable ( MigrationSymbols.ResolvePropertyConflictsRec ).apply ( ( ( ( Sexp ) ( Globals.TRUE ) ) .crossCons ( env.lookupVariable ( MigrationSymbols.PropertiesConflicts ).crossCons ( ( Compound.nil ) ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            // Clears PropertiesConflicts once they have been resolved, so a later run starts from
            // an empty list. The result of setVariable becomes the closure result.
            return env.setVariable ( MigrationSymbols.PropertiesConflicts , ( Compound.nil ) ) ;
        }

        /// <summary>
        /// Argument matcher for closure 5. It accepts exactly one argument and binds it to Source:
        /// ("x") gives {Source: "x"}. Both () and ("x" "y") give the empty stream.
        /// </summary>
        public Flowable BindSingleArg (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( ( exp != ( ( Compound.nil ) ) ) ) && ( ( ( ( Compound ) ( exp.cdr ) ) == ( ( Compound.nil ) ) ) ) ) ) 
            {

                cframe = cframe.addBinding ( new Binding ( MigrationSymbols.Source , ( Flowable ) ( exp.car ) ) ) ;

                return cframe;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Body of closure 5, which processes a single source file. The StateMarker object is
        /// reset, fed the file's symbol name, and then saved. Between those steps the file is
        /// loaded and preprocessed under RunWithCatch.
        /// </summary>
        public Flowable RunMatchBody (Environment env , Globals globals )
        {
            // Records the file currently being processed before any step that could throw, so that
            // later code reading CurrentAstFilePath sees this file.
            env.setVariable ( MigrationSymbols.CurrentAstFilePath , env.lookupVariable ( MigrationSymbols.Source ) ) .forceAllSolutions ( ) ;
            MUtils.the_sexecuting ( MigrationSymbols.Reset , ( env.lookupVariable ( MigrationSymbols.StateMarker ) ) ) .apply ( ( Compound.nil ) , null , globals ) .forceAllSolutions ( ) ;
            // The symbol name is built by applying StringAppend to Source and
            // ResourceStrings.SymbolExtension, and is passed as the single argument of AddSymbols.
            MUtils.the_sexecuting ( MigrationSymbols.AddSymbols , ( env.lookupVariable ( MigrationSymbols.StateMarker ) ) ) .apply ( ( env.lookupVariable ( MigrationSymbols.StringAppend ).apply ( ( env.lookupVariable ( MigrationSymbols.Source ).crossCons ( ( ( ( Sexp ) ( ResourceStrings.SymbolExtension ) ) .crossCons ( ( Compound.nil ) ) ) ) ) , null , globals ).crossCons ( ( Compound.nil ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            // forceAllSolutions drains the stream, including lazily produced tails. A throw raised
            // in a later answer is therefore still caught by the handler that InterleaveResults
            // threads through.
            RunWithCatch ( env , globals ) .forceAllSolutions ( ) ;
            // Save runs last and is not forced here; its stream is returned to the MapSegment
            // caller.
            return MUtils.the_sexecuting ( MigrationSymbols.Save , ( env.lookupVariable ( MigrationSymbols.StateMarker ) ) ) .apply ( ( Compound.nil ) , null , globals ) ;
        }

        /// <summary>
        /// Turns a UserThrownKablokException into a handler stream. When binding the exception type
        /// under ExceptionSymbol yields the empty stream, the exception is rethrown unchanged.
        /// Otherwise a new closure 6 is flatmapped through a KCatchInternalFunction that holds the
        /// exception.
        /// </summary>
        public Flowable HandleThrow (UserThrownKablokException c , Environment env , Globals globals )
        {
            if ( ( ( ( object ) ( this . AddThrownBinding ( c.type , ( ( Frame ) ( PairFrame.nil ) ) , env , globals ) ) ) == ( ( ( object ) ( KStream.theEmptyStream ) ) ) ) )
            {
                 throw c;
            }
            return new MatchClosure( 6 , env , globals ). flatmap( new KCatchInternalFunction (  c, globals) );
        }

        /// <summary>
        /// Argument matcher for closure 6, the catch handler. It binds its single argument to
        /// ESymbol, and any other argument count gives the empty stream.
        /// </summary>
        public Flowable BindSingleValue (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( ( exp != ( ( Compound.nil ) ) ) && ( ( ( ( Compound ) ( exp.cdr ) ) == ( ( Compound.nil ) ) ) ) ) ) ) 
            {

                cframe = cframe.addBinding ( new Binding ( MigrationSymbols.ESymbol , ( Flowable ) ( exp.car ) ) ) ;

                return cframe;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Body of closure 6. It logs the caught value and tests whether it equals the quoted
        /// CancelMigration symbol. If so, the label 18 branch logs a message and rethrows.
        /// Otherwise it logs a formatted error message that mentions Source and returns nil, so
        /// processing continues with the next file.
        /// </summary>
        public Flowable RunSingleValueBody (Environment env , Globals globals )
        {
            env.lookupVariable ( MigrationSymbols.WriteDebug ).apply ( ( env.lookupVariable ( MigrationSymbols.ESymbol ).crossCons ( ( Compound.nil ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            // Forced immediately, so any rethrow from label 18 escapes this body before the
            // formatted message below is written.
            env.lookupVariable ( MigrationSymbols.EqualP ).apply ( ( env.lookupVariable ( MigrationSymbols.ESymbol ).crossCons ( ( ( ( Sexp ) ( new QuotedAtom ( MigrationSymbols.CancelMigration ) )) .crossCons ( ( Compound.nil ) ) ) ) ) , null , globals ).flatmap ( new ifinternalfunction (  18, 17, this, env, globals) ) .forceAllSolutions ( ) ;
            // Format receives Compound.nil as its first argument, followed by the
            // PreprocessErrorFormat string and Source. Its result is passed to WriteDebug.
            env.lookupVariable ( MigrationSymbols.WriteDebug ).apply ( ( env.lookupVariable ( MigrationSymbols.Format ).apply ( ( ( ( Sexp ) ( Compound.nil ) ) .crossCons ( ( ( ( Sexp ) ( ResourceStrings.PreprocessErrorFormat ) ) .crossCons ( env.lookupVariable ( MigrationSymbols.Source ).crossCons ( ( Compound.nil ) ) ) ) ) ) , null , globals ).crossCons ( ( Compound.nil ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            return Compound.nil ;
        }

        /// <summary>
        /// Branch taken for a cancelled migration. It writes the cancel message through WriteDebug
        /// and then applies Throw to ESymbol, passing the same value on to the next enclosing
        /// catch.
        /// </summary>
        public Flowable RunCachedQuery (Environment env , Globals globals )
        {
            {
                Flowable _result2 ;
                {
                    Flowable tmpc = env.lookupVariable ( MigrationSymbols.WriteDebug ) ;
                    
                    {
                        Compound _result3 ;
                        {
                            // The one-element argument list is built once and stored in the static
                            // ResourceStrings.CachedPathsCompound. Every MatchClosure instance
                            // shares it afterwards.
                            if ( ( ResourceStrings.CachedPathsCompound != null ) ) 
                            {
                                _result3 = ResourceStrings.CachedPathsCompound;

                            }
                            else 
                            {
                                // The list holds only PreProcessFilesCanceledMessage, so
                                // WriteDebug receives that message as its single argument.
                                _result3 = new Compound ( ( ( Sexp ) ( ResourceStrings.PreProcessFilesCanceledMessage ) ), ( Compound.nil ) ) ;

                                ResourceStrings.CachedPathsCompound = _result3;

                            }
                            
                        }

                        // Forced before Throw, so the message is written even though the next step
                        // throws.
                        tmpc.apply ( _result3, null, globals ).forceAllSolutions ( );

                    }
                    
                    _result2 = env.lookupVariable ( MigrationSymbols.Throw ).apply ( ( env.lookupVariable ( MigrationSymbols.ESymbol ).crossCons ( ( Compound.nil ) ) ) , null , globals );

                }
                
                return _result2;

            }

        }

        /// <summary>
        /// Wraps a result stream so that throws raised while producing later answers go through
        /// HandleThrow. The empty stream and singleton streams are returned as they are, because
        /// they have no tail left to produce. For longer streams the head is kept and the tail is
        /// deferred to call label 8.
        /// </summary>
        public Flowable InterleaveResults (Flowable result , Environment env , Globals globals )
        {
            if ( ( ( ( object ) ( result ) ) == ( ( ( object ) ( KStream.theEmptyStream ) ) ) ) ) 
            {

                return result;
            }
            else 
                if ( ( result.isSingletonStream ( ) ) ) 
                {

                    return result;
                }
            
            {
                Sexp firstitem = result.getHead ( );

                // The promise stores the whole stream. Label 8 later takes its tail inside a
                // try/catch and wraps it again with InterleaveResults, so every element gets the
                // same protection.
                return firstitem.interleave( new GenericPromise (  this, 8, new object[ ] { result, env, globals}  ));
            }
            
        }

        /// <summary>
        /// Runs RunDefinedQuery under a catch for UserThrownKablokException. A throw during the
        /// eager part of the query goes to HandleThrow. A normal result is wrapped by
        /// InterleaveResults so that throws from lazy tails are caught as well.
        /// </summary>
        public Flowable RunWithCatch (Environment env , Globals globals )
        {
            Flowable result = null ;
            Flowable matchresult = null ;
            try 
            {
                result = this . RunDefinedQuery ( env , globals ) ;
            }
            catch (UserThrownKablokException c) 
            {
                matchresult = HandleThrow ( c , env , globals ) ;
            }

            // matchresult stays null only when nothing was thrown. That null check is how the
            // normal path is told apart from the handled path.
            if ( ( ( ( matchresult ) == ( null ) ) ) ) matchresult = InterleaveResults ( result , env , globals ) ;
            return matchresult;
        }

        /// <summary>
        /// Builds a frame that binds ExceptionSymbol to the exception type. HandleThrow uses the
        /// result only to decide whether to rethrow.
        /// </summary>
        public Flowable AddThrownBinding (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            Flowable _result = null;

            cframe = cframe.addBinding ( new Binding ( MigrationSymbols.ExceptionSymbol , (exp) ) ) ;

            _result = cframe;

            return _result;

        }

        /// <summary>
        /// Loads the file named by Source and defines the result as Ast in the current environment.
        /// It then applies PreProcessObject to Ast, and finally sends AdvanceBlock to the
        /// AdvanceControl value, whose stream is returned.
        /// </summary>
        public Flowable RunDefinedQuery (Environment env , Globals globals )
        {
            // The define is forced, so the load completes before PreProcessObject looks up Ast.
            Flowable tmpsava98 = env.lookupVariable( MigrationSymbols.Load) ;
            ((Sexp) env . defineVariable ( MigrationSymbols.Ast , tmpsava98.apply( env.lookupVariable( MigrationSymbols.Source).crossCons( Compound.nil ), null, globals) ) ) .forceAllSolutions(  );
            env . lookupVariable ( MigrationSymbols.PreProcessObject ).apply ( ( ( env.lookupVariable( MigrationSymbols.Ast).crossCons( Compound.nil ) ) ) , null , globals ) .forceAllSolutions ( ) ;
            return MUtils.the_sexecuting ( MigrationSymbols.AdvanceBlock , ( env.lookupVariable ( MigrationSymbols.AdvanceControl ) ) ) .apply ( ( Compound.nil ) , null , globals ) ;
        }

        /// <summary>
        /// Argument matcher for closure 2. Its single argument must pass
        /// WfeHelper.wfeCheckExpression and then match the pattern (Segment-or-BlockMarker .
        /// Content). The whole argument list must be exactly one element long.
        /// </summary>
        public Flowable BindExpressionArg (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( ( exp != ( ( Compound.nil ) ) ) && ( ( ( ( Compound ) ( exp.cdr ) ) == ( ( Compound.nil ) ) ) ) ) ) ) 
            {

                return this . CheckExpression ( exp.car , cframe , env , globals ) ;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// wfeCheckExpression returns null for an argument it rejects, which becomes a failed
        /// match. Any other return value is cast to Compound, because the later steps take it apart
        /// as a list.
        /// </summary>
        public Flowable CheckExpression (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            Flowable _result = null;

            if ( ( ( exp = ( WfeHelper.wfeCheckExpression ( exp ) ) ) != null ) )
            _result = ProcessSubexpressions ( ( ( Compound ) ( exp ) ) , cframe , env , globals );
            else _result = ( KStream.theEmptyStream );

            return _result;

        }

        /// <summary>
        /// An empty list cannot match, because the pattern needs a head keyword. For a non-empty
        /// list, each frame produced by matching the car is passed with the cdr to call label 6,
        /// which binds Content.
        /// </summary>
        public Flowable ProcessSubexpressions (Compound exp , Frame cframe , Environment env , Globals globals )
        {
            if ( ( ( exp != ( ( Compound.nil ) ) ) ) ) 
            {

                return this . InterleaveSubexpression ( exp.car , cframe , env , globals ) .flatmap ( new GenericInternalFunction (  this, 6, new object[ ] { exp.cdr, env, globals}  ));
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Binds the remaining list after the keyword as Content. For (Segment a b), Content
        /// becomes a SegmentAtom over (a b).
        /// </summary>
        public Flowable ProcessSegment (Compound exp , Frame cframe , Environment env , Globals globals )
        {
            return this . AddSegmentBinding ( exp , exp , cframe , env , globals ) ;
            
        }

        public Flowable AddSegmentBinding (Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals )
        {
            Flowable _result = null;

            cframe = cframe.addBinding ( new Binding ( MigrationSymbols.Content , ( new SegmentAtom ( exp , ( Compound.nil ) )) ) ) ;

            _result = cframe;

            return _result;

        }

        /// <summary>
        /// Tries the Segment keyword first and interleaves it with a deferred BlockMarker test
        /// (call label 5), so answers from both alternatives appear in one lazy stream. cframe2
        /// keeps the original frame for the deferred test.
        /// </summary>
        public Flowable InterleaveSubexpression (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            Frame cframe2 = cframe ;
            Flowable result = null ;
            result = this . MatchBeginKeyword ( exp , cframe , env , globals ) ;

            return result.interleave( new GenericPromise (  this, 5, new object[ ] { exp, cframe2, env, globals}  ));
        }

        /// <summary>
        /// Matches exp when it is BlockMarker itself, or a typed expression whose inner expression
        /// is BlockMarker. On success the unchanged frame is returned as a one-answer stream;
        /// otherwise the result is the empty stream.
        /// </summary>
        public Flowable MatchKeyword (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            if ( ! exp.equalp ( MigrationSymbols.BlockMarker ) )
                if ( ( ! exp.typedExpressionp ( ) ) || ( ! exp.getExpression ( ).equalp ( MigrationSymbols.BlockMarker ) ) ) return KStream.theEmptyStream ;

            return cframe;
        }

        /// <summary>
        /// Same test as MatchKeyword, applied to the Segment symbol.
        /// </summary>
        public Flowable MatchBeginKeyword (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            if ( ! exp.equalp ( MigrationSymbols.Segment ) )
                if ( ( ! exp.typedExpressionp ( ) ) || ( ! exp.getExpression ( ).equalp ( MigrationSymbols.Segment ) ) ) return KStream.theEmptyStream ;

            return cframe;
        }

        /// <summary>
        /// Body of closure 2. The function bound to MapSegment is applied to a fresh closure 3 and
        /// the bound Content, so every element after the keyword goes through PreProcessObject.
        /// </summary>
        public Flowable ApplyProcessedSegments (Environment env , Globals globals )
        {
            return env.lookupVariable ( MigrationSymbols.MapSegment ).apply ( ( new MatchClosure(3, env , globals ) .crossCons ( env.lookupVariable ( MigrationSymbols.Content ).crossCons ( ( Compound.nil ) ) ) ) , null , globals ) ;
        }

        /// <summary>
        /// Argument matcher for closure 3, which binds its single argument to XSymbol.
        /// </summary>
        public Flowable BindSingleTerm (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( ( exp != ( ( Compound.nil ) ) ) && ( ( ( ( Compound ) ( exp.cdr ) ) == ( ( Compound.nil ) ) ) ) ) ) ) 
            {

                cframe = cframe.addBinding ( new Binding ( MigrationSymbols.XSymbol , ( Flowable ) ( exp.car ) ) ) ;

                return cframe;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Body of closure 3. It preprocesses one element by applying PreProcessObject to XSymbol
        /// and returns that stream.
        /// </summary>
        public Flowable RunTermQuery (Environment env , Globals globals )
        {
            return env.lookupVariable ( MigrationSymbols.PreProcessObject ).apply ( ( env.lookupVariable ( MigrationSymbols.XSymbol ).crossCons ( ( Compound.nil ) ) ) , null , globals ) ;
        }

        /// <summary>
        /// Argument matcher for closure 1. Its single argument, once it passes wfeCheckExpression,
        /// must have LineCommentMarker or BlockCommentMarker as its head; the rest of the list is
        /// bound as Rest.
        /// </summary>
        public Flowable BindSingleExpression (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( ( exp != ( ( Compound.nil ) ) ) && ( ( ( ( Compound ) ( exp.cdr ) ) == ( ( Compound.nil ) ) ) ) ) ) ) 
            {

                return this . CheckAndProcess ( exp.car , cframe , env , globals ) ;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        public Flowable CheckAndProcess (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            Flowable _result = null;

            if ( ( ( exp = ( WfeHelper.wfeCheckExpression ( exp ) ) ) != null ) )
            _result = ProcessExpressions ( ( ( Compound ) ( exp ) ) , cframe , env , globals );
            else _result = ( KStream.theEmptyStream );

            return _result;

        }

        /// <summary>
        /// An empty list fails. For a non-empty one, frames from the head match flow through call
        /// label 3 together with the cdr, which binds Rest.
        /// </summary>
        public Flowable ProcessExpressions (Compound exp , Frame cframe , Environment env , Globals globals )
        {
            if ( ( ( exp != ( ( Compound.nil ) ) ) ) ) 
            {

                return this . InterleaveMatch ( exp.car , cframe , env , globals ) .flatmap ( new GenericInternalFunction (  this, 3, new object[ ] { exp.cdr, env, globals}  ));
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Binds the rest of the list after the comment marker as Rest, as a SegmentAtom.
        /// </summary>
        public Flowable BindSegmentArgs (Compound exp , Frame cframe , Environment env , Globals globals )
        {
            return this . AddSegmentFrame ( exp , exp , cframe , env , globals ) ;
            
        }

        public Flowable AddSegmentFrame (Compound exp , Compound iseg , Frame cframe , Environment env , Globals globals )
        {
            Flowable _result = null;

            cframe = cframe.addBinding ( new Binding ( MigrationSymbols.Rest , ( new SegmentAtom ( exp , ( Compound.nil ) )) ) ) ;

            _result = cframe;

            return _result;

        }

        /// <summary>
        /// Tests LineCommentMarker first, with BlockCommentMarker deferred through call label 2.
        /// The combination works the same way as InterleaveSubexpression.
        /// </summary>
        public Flowable InterleaveMatch (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            Frame cframe2 = cframe ;
            Flowable result = null ;
            result = this . MatchSequenceHead ( exp , cframe , env , globals ) ;

            return result.interleave( new GenericPromise (  this, 2, new object[ ] { exp, cframe2, env, globals}  ));
        }

        /// <summary>
        /// Matches BlockCommentMarker directly or as the inner expression of a typed expression.
        /// </summary>
        public Flowable MatchSequenceKeyword (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            if ( ! exp.equalp ( MigrationSymbols.BlockCommentMarker ) )
                if ( ( ! exp.typedExpressionp ( ) ) || ( ! exp.getExpression ( ).equalp ( MigrationSymbols.BlockCommentMarker ) ) ) return KStream.theEmptyStream ;

            return cframe;
        }

        /// <summary>
        /// Matches LineCommentMarker directly or as the inner expression of a typed expression.
        /// </summary>
        public Flowable MatchSequenceHead (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            if ( ! exp.equalp ( MigrationSymbols.LineCommentMarker ) )
                if ( ( ! exp.typedExpressionp ( ) ) || ( ! exp.getExpression ( ).equalp ( MigrationSymbols.LineCommentMarker ) ) ) return KStream.theEmptyStream ;

            return cframe;
        }

        /// <summary>
        /// Body of closure 1. A matched comment form produces nil, so it contributes nothing.
        /// </summary>
        public Flowable YieldEmptyCompound (Environment env , Globals globals )
        {
            return Compound.nil ;
        }

        /// <summary>
        /// Argument matcher for closure 0. It binds its single argument to XSymbol and keeps the
        /// frame only when the TypedP guard in ApplyMatchResult succeeds.
        /// </summary>
        public Flowable MatchSingleArg (Compound exp , Environment env , Globals globals )
        {
            Frame cframe = PairFrame.nil ;
            if ( ( ( ( exp != ( ( Compound.nil ) ) ) && ( ( ( ( Compound ) ( exp.cdr ) ) == ( ( Compound.nil ) ) ) ) ) ) ) 
            {

                return this . ApplyMatchResult ( this . AddTermBinding ( exp.car , cframe , env , globals ) , env , globals ) ;
            }
            else 
            {
                return KStream.theEmptyStream ;
            }
            
        }

        /// <summary>
        /// Checks the TypedP guard inside an environment extended with the candidate frame. An
        /// empty guard result fails the match. A singleton result keeps the frame unless it is
        /// Globals.FALSE. Any longer stream is flatmapped through call label 0, which keeps the
        /// frame once for each answer that is not FALSE.
        /// </summary>
        public Flowable ApplyMatchResult (Flowable matchresult , Environment env , Globals globals )
        {
            if ( ( ( ( object ) ( matchresult ) ) == ( ( ( object ) ( KStream.theEmptyStream ) ) ) ) ) 
            {

                return KStream.theEmptyStream ;
            }
            
            {
                Flowable result4 = null ;
                // The cast relies on AddTermBinding having returned a Frame, because only the
                // empty stream was ruled out above.
                env = env.adjoin ( ( ( Frame ) ( matchresult ) ) ) ;

                result4 = this . RunMatchQuery ( env , globals ) ;

                if ( ( ( ( object ) ( result4 ) ) == ( ( ( object ) ( KStream.theEmptyStream ) ) ) ) ) result4 = KStream.theEmptyStream;
                else 
                    if ( ( ( result4.isSingletonStream ( ) ) ) ) 
                    {

                        // Compared by reference, so only the Globals.FALSE object itself counts as
                        // failure.
                        if ( ( ( ( object ) ( result4 ) ) != ( ( ( object ) ( Globals.FALSE ) ) ) ) ) result4 = matchresult;
                        else result4 = KStream.theEmptyStream;

                    }
                
                    else 
                    {
                        result4 = result4.flatmap ( new GenericInternalFunction (  this, 0, new object[ ] { matchresult}  ));

                    }
                    


                return result4;
            }
            
        }

        /// <summary>
        /// Applies TypedP to XSymbol and routes its answer through ifmethod labels 16 and 15, which
        /// turn it into FALSE or TRUE.
        /// </summary>
        public Flowable RunMatchQuery (Environment env , Globals globals )
        {
            return env.lookupVariable ( MigrationSymbols.TypedP ).apply ( env.lookupVariable ( MigrationSymbols.XSymbol ).crossCons ( Compound.nil ), 
                null, globals ).flatmap ( new ifinternalfunction ( 16, 15, this , env ,globals ) );
        }

        public Flowable AddTermBinding (Sexp exp , Frame cframe , Environment env , Globals globals )
        {
            Flowable _result = null;

            cframe = cframe.addBinding ( new Binding ( MigrationSymbols.XSymbol , (exp) ) ) ;

            _result = cframe;

            return _result;

        }

        /// <summary>
        /// Body of closure 0. A term that passes the guard produces nil.
        /// </summary>
        public Flowable YieldEmptyTerm (Environment env , Globals globals )
        {
            return Compound.nil ;
        }


        /// <summary>
        /// Resumes deferred work for the streams built in this class. Labels 1, 4 and 7 run the
        /// bodies of closures 0, 1 and 2 for each matched frame. Labels 2, 3, 5 and 6 continue
        /// pattern matching. Label 0 filters the TypedP answers, and label 8 continues a
        /// catch-protected stream.
        /// </summary>
        public override Flowable call(int label, object[] state, Sexp arg)
        {
            Flowable _result = null;
            switch (label) {
                // state[0] holds the candidate frame. Each guard answer that is not FALSE yields
                // that frame again, and a FALSE answer yields no answer.
                case 0 : {
                    if (arg != Globals.FALSE) _result = (Flowable)state[0]; else return KStream.theEmptyStream ;

                    return _result;

                    }
                case 1 : {
                    // Adjoins the matched frame to the closure's own env field and stores the
                    // result in the static InternalFunction.addjoinresult before running the body.
                    // That static is shared by every InternalFunction caller.
                    InternalFunction.addjoinresult = env.adjoin ( ( ( Frame ) ( arg.getHead() ) ) ) ;

                    return YieldEmptyTerm ( 
                        InternalFunction.addjoinresult, 
                        /*globals=*/ (Globals)state[0]
                    ) ;

                    }
                case 2 : {
                    return MatchSequenceKeyword ( 
                        /*exp=*/ (Sexp)state[0], 
                        /*cframe=*/ (Frame)state[1], 
                        /*env=*/ (Environment)state[2], 
                        /*globals=*/ (Globals)state[3]
                    );

                    }
                // The argument is the frame from the head-keyword match, and state carries the
                // list tail plus the environment.
                case 3 : {
                    return BindSegmentArgs ( 
                        /*exp=*/ (Compound)state[0], 
                        /*cframe=*/ ( ( Frame ) ( arg ) ), 
                        /*env=*/ (Environment)state[1], 
                        /*globals=*/ (Globals)state[2]
                    );

                    }
                case 4 : {
                    InternalFunction.addjoinresult = env.adjoin ( ( ( Frame ) ( arg.getHead() ) ) ) ;

                    return YieldEmptyCompound ( 
                        InternalFunction.addjoinresult, 
                        /*globals=*/ (Globals)state[0]
                    ) ;

                    }
                case 5 : {
                    return MatchKeyword ( 
                        /*exp=*/ (Sexp)state[0], 
                        /*cframe=*/ (Frame)state[1], 
                        /*env=*/ (Environment)state[2], 
                        /*globals=*/ (Globals)state[3]
                    );

                    }
                case 6 : {
                    return ProcessSegment ( 
                        /*exp=*/ (Compound)state[0], 
                        /*cframe=*/ ( ( Frame ) ( arg ) ), 
                        /*env=*/ (Environment)state[1], 
                        /*globals=*/ (Globals)state[2]
                    );

                    }
                case 7 : {
                    InternalFunction.addjoinresult = env.adjoin ( ( ( Frame ) ( arg.getHead() ) ) ) ;

                    return ApplyProcessedSegments ( 
                        InternalFunction.addjoinresult, 
                        /*globals=*/ (Globals)state[0]
                    ) ;

                    }
                // Takes the next part of the stream inside a catch, so a throw raised while
                // computing it reaches HandleThrow. Otherwise the tail is wrapped again with
                // InterleaveResults, which extends the protection one element at a time.
                case 8 : {
                    Flowable nextresult = null ;
                    Flowable ifexitcatch_returnstream = null ;
                    try 
                    {
                        nextresult = ( ( Flowable ) ( state[0] ) ).tail ( );
                    }
                    
                    catch (UserThrownKablokException c) 
                    {
                        ifexitcatch_returnstream = HandleThrow ( c , (Environment)state[1] , (Globals)state[2] ) ;
                    }

                    if ( ( ( ( ifexitcatch_returnstream ) == ( null ) ) ) ) ifexitcatch_returnstream = InterleaveResults ( nextresult , (Environment)state[1] , (Globals)state[2] ) ;

                    _result = ifexitcatch_returnstream;


                    return _result;
                    }
            }
            return _result;
        }


 /// <summary>
 /// Selects which matcher and body pair apply uses. Ids 0 to 6 are handled; any other id leaves
 /// apply's locals null.
 /// </summary>
 private int closureid = 0;

        public MatchClosure (  int cid, Environment env,  Globals globals ) 
            : base( env) { closureid = cid; }

        /// <summary>
        /// exp acts as a mode flag that is compared by reference with CallXOperator. For closures 0
        /// to 2 in that mode, the body runs for every matched frame through a flatmap; otherwise
        /// only the first frame's head is used. Closures 3 to 6 ignore the flag.
        /// </summary>
        public override Flowable apply (Compound args , Flowable exp , Globals globals )
        {
            Flowable returnvalue=null,e=null ;

            switch (closureid) {
                case  6 : {
                    e = this.BindSingleValue ( args, env, globals ) ;

                    // The body runs in env extended with only the first frame of the match stream.
                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) )  returnvalue = this.RunSingleValueBody ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    break ;
                }
                case  5 : {
                    e = this.BindSingleArg ( args, env, globals ) ;

                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) )  returnvalue = this.RunMatchBody ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    break ;
                }
                case  3 : {
                    e = this.BindSingleTerm ( args, env, globals ) ;

                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) )  returnvalue = this.RunTermQuery ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    break ;
                }
                case  4 : {
                    e = this.BindTwoParams ( args, env, globals ) ;

                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) )  returnvalue = this.RunSetup ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    break ;
                }
                case  2 : {
                    e = this.BindExpressionArg ( args, env, globals ) ;

                    // When CallXOperator is passed, every frame of e goes through call label 7,
                    // which runs ApplyProcessedSegments for each one.
                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) ) { if ( ( ( ( object ) ( exp ) ) != ( ( ( object ) (  MigrationSymbols.CallXOperator ) ) ) ) ) returnvalue = this.ApplyProcessedSegments ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    else returnvalue = e.flatmap ( new GenericInternalFunction (  this, 7, new object[ ] { globals}  ));

                     }
                    break ;
                }
                case  1 : {
                    e = this.BindSingleExpression ( args, env, globals ) ;

                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) ) { if ( ( ( ( object ) ( exp ) ) != ( ( ( object ) (  MigrationSymbols.CallXOperator ) ) ) ) ) returnvalue = this.YieldEmptyCompound ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    else returnvalue = e.flatmap ( new GenericInternalFunction (  this, 4, new object[ ] { globals}  ));

                     }
                    break ;
                }
                case  0 : {
                    e = this.MatchSingleArg ( args, env, globals ) ;

                    if ( ( ( ! ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) ) ) { if ( ( ( ( object ) ( exp ) ) != ( ( ( object ) (  MigrationSymbols.CallXOperator ) ) ) ) ) returnvalue = this.YieldEmptyTerm ( env.adjoin ( ( ( Frame ) ( e.getHead() ) ) ), globals  ) ;
                    else returnvalue = e.flatmap ( new GenericInternalFunction (  this, 1, new object[ ] { globals}  ));

                     }
                    break ;
                }
            }
            // A failed match is handled according to exp: CallXOperator returns the empty stream,
            // a SymbolAtom is returned itself, and anything else throws OutOfTheLanguageException.
            // For example, a two-argument call to closure 5 with a symbol as exp returns that
            // symbol.
            if ( ( ( ( ( object ) ( e ) ) == ( ( (KStream ) (  ( KStream.theEmptyStream ) ) ) ) ) ) ) { if ( ( ( ( object ) ( exp ) ) == ( ( ( object ) (  MigrationSymbols.CallXOperator ) ) ) ) ) return (KStream.theEmptyStream );
            else 
                if ( ( ( exp is SymbolAtom ) ) ) 
                {

                    return (exp);
                }
            else throw new OutOfTheLanguageException (  exp ); }
            return returnvalue;
        }


    }
}
