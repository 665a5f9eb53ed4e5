using QuabeLor.Core;
using QuabeLor.Core.Enums;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using System;
using Xunit;

namespace QuabeLor.Tests
{
    public class CoreTypesTests
    {
        [Fact]
        public void Frame_TakesTheFirstCompleteFrameAndLeavesAnIncompleteOne()
        {
            var data = "xx\u0002ABC\u0003\u0002DE";

            Assert.Equal("ABC", Parser.Frame('\u0002', '\u0003', ref data, true));
            Assert.Equal("\u0002DE", data);

            Assert.Equal("", Parser.Frame('\u0002', '\u0003', ref data, true));
            Assert.Equal("\u0002DE", data);
        }

        [Fact]
        public void Frame_KeepsTheTextBeforeTheFrameUnlessAskedToDropIt()
        {
            var kept = "garbage%abc?rest";
            Assert.Equal("abc", Parser.Frame('%', '?', ref kept, false));
            Assert.Equal("garbagerest", kept);

            var multi = "##one**##tw";
            Assert.Equal("one", Parser.Frame("##", "**", ref multi));
            Assert.Equal("##tw", multi);
        }

        [Fact]
        public void Parse_HandlesNullableEnumAndInvariantNumbers()
        {
            Assert.Null(Parser.Parse<int?>(""));
            Assert.Equal(12, Parser.Parse<int?>(" 12"));
            Assert.Equal(1.5m, Parser.Parse<decimal>("1.5"));
            Assert.Equal(AlignTipos.Right, Parser.Parse<AlignTipos>("right"));
            Assert.Equal(AlignTipos.Center, Parser.Parse(typeof(AlignTipos?), "1"));
        }

        [Fact]
        public void Result_CarriesOkMessageAndValueAcrossConversions()
        {
            var error = Result.Error(new InvalidOperationException("falhou"));
            var typed = Result<long>.FromResult(error);
            Assert.False(typed.Ok);
            Assert.Equal("falhou", typed.Message);

            var ok = Result.NewOk(5L);
            Assert.True(ok.Ok);
            Assert.Equal(5L, ok.Value);
            Assert.True(ok.ToResult().Ok);

            var withValue = Result.Error<string>("v", "m");
            Assert.Equal("v", withValue.Value);
            Assert.False(withValue.Ok);
        }

        [Fact]
        public void CommonServices_DefaultsAllowAllKeepKeysAndDescribeEnums()
        {
            Assert.True(CommonServices.CanExecuteMethod("QUALQUER"));
            Assert.Equal("chave_sem_traducao", "chave_sem_traducao".Translate(System.Globalization.CultureInfo.CurrentCulture));
            Assert.Equal("CardReader RF2", CommonServices.EnumTranslator(typeof(HardwareTipos), (int)HardwareTipos.CardReader_RF2));
            Assert.Equal("Right", CommonServices.EnumTranslator(typeof(AlignTipos), AlignTipos.Right));
        }
    }
}
